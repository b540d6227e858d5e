/*
 * Reloads the game scene after a reset, so that every component starts again from the save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadControl : MonoBehaviour
{
    public static ReloadControl Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Load()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
