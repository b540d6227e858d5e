/*
 * Pages through up to three sale panels, leaving out those whose bundle flag in dataConfig is
 * already set. OnEnable rebuilds the visible list panelShow and starts at the first page. NextSale
 * and PreviewSale move indexSale within that list, and setSale shows only panelShow[indexSale] and
 * sets the Next and Previous buttons for that page. If two of the three bundles are bought, for
 * example, panelShow holds one panel and page 0 shows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SalePlant : MonoBehaviour
{
    public GameObject[] panel;
    /// <summary>
    /// Panels still on sale, in panel order; rebuilt on every OnEnable.
    /// </summary>
    public List<GameObject> panelShow;
    public Image[] dot;
    public GameObject btnPreview;
    public GameObject btnNext;
    int indexSale;

    private void OnEnable()
    {
        panelShow.Clear();
        // Bought bundles are hidden and kept out of panelShow, so positions in panelShow differ
        // from positions in panel: with only buyAllCommon set, panelShow holds panel[0] and
        // panel[2].
        if(GameManager.Instance.dataConfig.buyAllvip)
        {
            panel[0].SetActive(false);
        }
        else
        {
            panelShow.Add(panel[0]);
        }
        if(GameManager.Instance.dataConfig.buyAllCommon)
        {
            panel[1].SetActive(false);
        }
        else
        {
            panelShow.Add(panel[1]);
        }
        if(GameManager.Instance.dataConfig.buyAllUncommon)
        {
            panel[2].SetActive(false);
        }
        else
        {
            panelShow.Add(panel[2]);
        }
        indexSale = 0;
        // One dot for each page: dots below panelShow.Count are set active, and the rest
        // inactive.
        for (int i = 0; i < dot.Length; i++)
        {
            if (i < panelShow.Count)
            {
                dot[i].gameObject.SetActive(true);
            }
            else
            {
                dot[i].gameObject.SetActive(false);
            }

        }
        setSale();
    }
    /// <summary>
    /// Moves forward one page, stopping at the last, then colours the first panelShow.Count dots
    /// white and the current one green.
    /// </summary>
    public void NextSale()
    {
        indexSale++;
        if (indexSale >= panelShow.Count - 1)
        {
            indexSale = panelShow.Count - 1;
        }

        for (int i = 0; i < panelShow.Count; i++)
        {
            if (i != indexSale)
            {
                dot[i].color = new Color32(255, 255, 255, 255);
            }
            else
            {
                dot[i].color = new Color32(0, 255, 107, 255);
            }
        }
        setSale();

    }
    /// <summary>
    /// Moves back one page, stopping at 0, then colours the dots as NextSale does.
    /// </summary>
    public void PreviewSale()
    {
        indexSale--;
        if (indexSale <= 0)
        {
            indexSale = 0;
        }
        for (int i = 0; i < panelShow.Count; i++)
        {
            dot[i].color = i != indexSale ? new Color32(255, 255, 255, 255) : new Color32(0, 255, 107, 255);
        }
        setSale();
    }
    /// <summary>
    /// Each case shows only the panel at its own position and hides the rest. On pages 0 to 2, Next
    /// appears while the list holds a panel after indexSale, and Previous appears on every
    /// page but the first.
    /// </summary>
    private void setSale()
    {
        switch (indexSale)
        {
            case 0:
                if (panelShow.Count > 1)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(false);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(false);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 0)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else
                    {
                        panelShow[i].SetActive(false);
                    }
                }
                break;


            case 1:
                if (panelShow.Count > 2)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(true);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(true);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 1)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else
                    {
                        panelShow[i].SetActive(false);
                    }
                }
                break;
            case 2:
                if (panelShow.Count > 3)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(true);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(true);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 2)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else
                    {
                        panelShow[i].SetActive(false);
                    }
                }

                break;
            case 3:
                btnNext.SetActive(false);
                btnPreview.SetActive(true);

                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 3)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else
                    {
                        panelShow[i].SetActive(false);
                    }
                }
                break;
        }
    }

}
