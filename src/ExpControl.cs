/*
 * The level badge and exp bar of the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpControl : MonoBehaviour
{
    public Text txtLevel;
    public Image imgBar;

    public void Change(int level, float value)
    {
        txtLevel.text = level.ToString();
        Change(value);
    }

    public void Change(float value)
    {
        imgBar.fillAmount = value;
    }
}
