/*
 * Facebook: initialises the SDK and shares the game's page.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public class Fbcontrol : MonoBehaviour
{
    public static Fbcontrol Instance;
    public string shareUrl;

    void Awake()
    {
        Instance = this;
        FB.Init();
    }

    public void ShareFb()
    {
        FB.ShareLink(new Uri(shareUrl));
    }
}
