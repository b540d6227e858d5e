/*
 * Chooses, stores and shows timed discount offers, pays one-time gem rewards for social follows,
 * toggles decoration shop panels while reporting missions, and runs purchase callbacks that change
 * the unlock state of plant records. The chosen offer lives in dataConfig.indexSale, plus
 * dataConfig.idProfitsSale for offers tied to one product. It is rerolled against
 * dataConfig.timeShowSale, and a show step maps it to one of the Sale0–Sale10 prefabs. Each prefab
 * is instantiated once under uIControl.transform and cached in its saleNScripts field, then
 * re-initialised and given a new countdown coroutine each time it is shown. Rewards add to Gem and
 * CashEarn and pay once per PlayerPrefs flag.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public partial class GameManager : MonoBehaviour
{
    public enum StateUpgrade
    {
        one,
        ten,
        max,
    }

    /// <summary>
    /// Game mode; showPanelTrangTri toggles panels only while this is normal.
    /// </summary>
    public enum StateGame
    {
        normal,
        upgrade,
        reset,
        high,
    }

    /// <summary>
    /// Members get consecutive values starting at 0 for K and rising through ZZ, so their declared
    /// order is also their numeric order.
    /// </summary>
    private enum UnitString
    {
        K,
        M,
        B,
        T,
        aa,
        bb,
        cc,
        dd,
        ee,
        ff,
        gg,
        hh,
        ii,
        jj,
        kk,
        ll,
        mm,
        nn,
        oo,
        pp,
        qq,
        rr,
        ss,
        tt,
        uu,
        vv,
        ww,
        xx,
        yy,
        zz,
        Aa,
        Ab,
        Ac,
        Ad,
        Ae,
        Af,
        Ag,
        Ah,
        Ai,
        Aj,
        Ak,
        Al,
        Am,
        An,
        Ao,
        Ap,
        Aq,
        Ar,
        As,
        At,
        Au,
        Av,
        Aw,
        Ax,
        Ay,
        Az,
        AA,
        BB,
        CC,
        DD,
        EE,
        FF,
        GG,
        HH,
        II,
        JJ,
        KK,
        LL,
        MM,
        NN,
        OO,
        PP,
        QQ,
        RR,
        SS,
        TT,
        UU,
        VV,
        WW,
        XX,
        YY,
        ZZ,
    }

    /// <summary>
    /// Static shared reference, initialised to null.
    /// </summary>
    public static GameManager Instance = null;

    /// <summary>
    /// Rerolls the stored offer once at least two hours have passed since timeShowSale, then shows
    /// or hides the offer button and, when show is true, opens the offer's panel. Returns false
    /// when the button ends hidden, either because no offer is eligible or because indexTur is 9 or
    /// below, and true otherwise. The choosers here assign values no higher than 6, so cases 7–10
    /// below run only when indexSale already held such a value from an earlier call.
    /// </summary>
    public bool CallSale(bool show)
    {
        // First run: stamps both firstTime and timeShowSale with now, then picks offer 0, 1 or 2,
        // because Range's integer upper bound is exclusive.
        if (dataConfig.firstTime == string.Empty)
        {
            dataConfig.firstTime = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
            // Offer 2 is bound to one product, whose id is drawn uniformly from listLock.
            if (dataConfig.indexSale == 2)
            {
                dataConfig.idProfitsSale = (listLock[UnityEngine.Random.Range(0, listLock.Count)]).idProduct;
            }
        }
        else
        {
            // Two-hour cadence: the reroll happens only once now minus timeShowSale reaches 2
            // hours, and the stamp is refreshed first so the next reroll waits another two hours.
            if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.timeShowSale)).TotalHours >= 2)
            {
                dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());

                if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.firstTime)).TotalDays >= 0)
                {
                    // Candidate pool: each condition that holds adds one offer index, and the pick
                    // is uniform over entries, so an index added twice is twice as likely.
                    // Example: only scaleSun is 2, listLock is non-empty, indexOpenLastGround is
                    // 5, SunRain100 is false and buyMonthPack is false. That gives [1,2,3,4,5,6],
                    // each with chance 1/6.
                    List<int> list = new List<int>();
                    if (dataConfig.scaleSun == 2)
                    {
                        list.Add(1);
                    }

                    if (dataConfig.scaleCloud == 2)
                    {
                        list.Add(0);
                    }

                    if (dataConfig.scaleLoa == 2)
                    {
                        list.Add(0);
                    }

                    if (listLock.Count > 0)
                    {
                        list.Add(2);
                    }

                    // Offers 3, 4 and 5 need indexOpenLastGround of at least 5; offer 3 is also
                    // left out once SunRain100 is set.
                    if (dataConfig.indexOpenLastGround >= 5)
                    {
                        if (!dataConfig.SunRain100)
                        {
                            list.Add(3);
                        }

                        list.Add(4);

                        list.Add(5);
                    }

                    // Offer 6 stays a candidate until buyMonthPack is set.
                    if (!dataConfig.buyMonthPack)
                    {
                        list.Add(6);
                    }

                    // No candidates: hide the offer button and report false, leaving indexSale
                    // unchanged.
                    if (list.Count == 0)
                    {
                        uIControl.saleBt.SetActive(false);
                        return false;
                    }

                    // Uniform pick; Range(0, Count) returns 0 through Count-1.
                    dataConfig.indexSale = list[UnityEngine.Random.Range(0, list.Count)];
                }
                else
                {
                    // Fallback chooser that works by overwriting indexSale in sequence, so a later
                    // assignment replaces an earlier one. When no condition fires, the previous
                    // indexSale is kept.
                    if (dataConfig.scaleSun == 2 && dataConfig.scaleCloud == 2 && dataConfig.scaleLoa == 2)
                    {
                        dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
                    }
                    else
                    {
                        if (dataConfig.scaleSun == 2)
                        {
                            // Range(1, 3) yields 1 or 2, each with chance 1/2.
                            dataConfig.indexSale = UnityEngine.Random.Range(1, 3);
                        }
                        else
                        {
                            if (dataConfig.scaleCloud == 2)
                            {
                                // Range(0, 3) followed by folding 1 into 0 gives 0 with chance 2/3
                                // and 2 with chance 1/3.
                                dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
                                if (dataConfig.indexSale == 1)
                                {
                                    dataConfig.indexSale = 0;
                                }
                            }
                            else
                            {
                                if (listLock.Count > 0)
                                {
                                    dataConfig.indexSale = 2;
                                }
                            }

                            // This test runs after the scaleCloud test, and whatever it assigns
                            // replaces that result.
                            if (dataConfig.scaleLoa == 2)
                            {
                                dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
                                if (dataConfig.indexSale == 1)
                                {
                                    dataConfig.indexSale = 0;
                                }
                            }
                            else
                            {
                                if (listLock.Count > 0)
                                {
                                    dataConfig.indexSale = 2;
                                }
                            }
                        }
                    }
                }

                // Only offers 2 and 5 carry a product id; any other index leaves idProfitsSale as
                // it was.
                switch (dataConfig.indexSale)
                {
                    case 2:
                        if (listLock.Count > 0)
                        {
                            dataConfig.idProfitsSale = (listLock[UnityEngine.Random.Range(0, listLock.Count)]).idProduct;
                        }
                        break;
                    // Tier roll: legendary with chance 1/4. Otherwise rare with 3/4 × 1/3 = 1/4.
                    // Otherwise common or uncommon by a coin flip, 3/4 × 2/3 × 1/2 = 1/4 each. All
                    // four tiers therefore come out at 1/4.
                    case 5:
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            dataConfig.idProfitsSale = (listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)])
                                .idProduct;
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                dataConfig.idProfitsSale =
                                    (listRare[UnityEngine.Random.Range(0, listRare.Count)]).idProduct;
                            }
                            else
                            {
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    dataConfig.idProfitsSale =
                                        (listComon[UnityEngine.Random.Range(0, listComon.Count)]).idProduct;
                                }
                                else
                                {
                                    dataConfig.idProfitsSale =
                                        (listUnComon[UnityEngine.Random.Range(0, listUnComon.Count)]).idProduct;
                                }
                            }
                        }

                        break;
                }
            }
        }

        // The indexTur gate comes after the reroll, so a call blocked here has still stored any
        // new timeShowSale, indexSale and idProfitsSale.
        if (dataConfig.indexTur <= 9)
        {
            uIControl.saleBt.SetActive(false);
            return false;
        }

        if (!uIControl.saleBt.activeSelf)
        {
            uIControl.saleBt.SetActive(true);
        }

        // Panel setup runs only when show is true; with false the call just refreshes the offer
        // and the button state.
        if (show)
        {
            ChangeActiveAnimationProduct(false);
            if (uIControl.obj.activeSelf)
            {
                uIControl.obj.SetActive(false);
            }

            if (!uIControl.gameplayObj.activeSelf)
            {
                uIControl.gameplayObj.SetActive(true);
            }

            // Each index maps to its own prefab and cached script. The prefab is instantiated
            // under uIControl.transform only while the cached reference is null, so later showings
            // reuse the same object. Every showing calls Init again and starts another
            // CountDownTimeSale coroutine owned by this GameManager. Indexes outside 0–10 show
            // nothing, and the method still returns true.
            switch (dataConfig.indexSale)
            {
                case 0:
                    if (sale0Scripts == null)
                    {
                        GameObject sale0InScreen = Instantiate(sale0, uIControl.transform);
                        sale0Scripts = sale0InScreen.GetComponent<Sale0>();
                    }

                    sale0Scripts.Init();
                    StartCoroutine(sale0Scripts.CountDownTimeSale());
                    break;
                case 1:
                    if (sale1Scripts == null)
                    {
                        GameObject sale1InScreen = Instantiate(sale1, uIControl.transform);
                        sale1Scripts = sale1InScreen.GetComponent<Sale1>();
                    }

                    sale1Scripts.Init();
                    StartCoroutine(sale1Scripts.CountDownTimeSale());
                    break;
                case 2:
                    if (sale2Scripts == null)
                    {
                        GameObject sale2InScreen = Instantiate(sale2, uIControl.transform);
                        sale2Scripts = sale2InScreen.GetComponent<Sale2>();
                    }

                    // Product-bound offers receive idProfitsSale, which must already have been
                    // chosen by a reroll for the current indexSale.
                    sale2Scripts.Init(dataConfig.idProfitsSale);

                    StartCoroutine(sale2Scripts.CountDownTimeSale());
                    break;

                case 3:
                    if (sale3Scripts == null)
                    {
                        GameObject sale3InScreen = Instantiate(sale3, uIControl.transform);
                        sale3Scripts = sale3InScreen.GetComponent<Sale3>();
                    }

                    sale3Scripts.Init();
                    StartCoroutine(sale3Scripts.CountDownTimeSale());
                    break;

                case 4:
                    if (sale4Scripts == null)
                    {
                        GameObject sale4InScreen = Instantiate(sale4, uIControl.transform);
                        sale4Scripts = sale4InScreen.GetComponent<Sale4>();
                    }

                    sale4Scripts.Init();
                    StartCoroutine(sale4Scripts.CountDownTimeSale());
                    break;
                case 5:
                    if (sale5Scripts == null)
                    {
                        GameObject sale5InScreen = Instantiate(sale5, uIControl.transform);
                        sale5Scripts = sale5InScreen.GetComponent<Sale5>();
                    }

                    sale5Scripts.Init(dataConfig.idProfitsSale);
                    StartCoroutine(sale5Scripts.CountDownTimeSale());
                    break;
                case 6:
                    if (sale6Scripts == null)
                    {
                        GameObject sale6InScreen = Instantiate(sale6, uIControl.transform);
                        sale6Scripts = sale6InScreen.GetComponent<Sale6>();
                    }

                    sale6Scripts.Init();
                    StartCoroutine(sale6Scripts.CountDownTimeSale());
                    break;
                    
                case 7:
                    if (sale7Scripts == null)
                    {
                        GameObject sale7InScreen = Instantiate(sale7, uIControl.transform);
                        sale7Scripts = sale7InScreen.GetComponent<Sale7>();
                    }

                    sale7Scripts.Init();
                    StartCoroutine(sale7Scripts.CountDownTimeSale());
                    break;
                    
                case 8:
                    if (sale8Scripts == null)
                    {
                        GameObject sale8InScreen = Instantiate(sale8, uIControl.transform);
                        sale8Scripts = sale8InScreen.GetComponent<Sale8>();
                    }
    
                    sale8Scripts.Init();
                    StartCoroutine(sale8Scripts.CountDownTimeSale());
                    break;
                    
                case 9:
                    if (sale9Scripts == null)
                    {
                        GameObject sale9InScreen = Instantiate(sale9, uIControl.transform);
                        sale9Scripts = sale9InScreen.GetComponent<Sale9>();
                    }
    
                    sale9Scripts.Init();
                    StartCoroutine(sale9Scripts.CountDownTimeSale());
                    break;
                    
                case 10:
                    if (sale10Scripts == null)
                    {
                        GameObject sale10InScreen = Instantiate(sale10, uIControl.transform);
                        sale10Scripts = sale10InScreen.GetComponent<Sale10>();
                    }
    
                    sale10Scripts.Init();
                    StartCoroutine(sale10Scripts.CountDownTimeSale());
                    break;
            }
        }

        return true;
    }


    /// <summary>
    /// Button handler: logs the click with the indexSale current before any reroll, then follows
    /// the reroll-then-show steps of CallSale(bool) with showing always on. It differs in three
    /// ways: a wider offer set that includes 7–10, a one-day age threshold, and no return value. It
    /// stops without showing when the pool is empty or indexTur is 9 or below.
    /// </summary>
    public void CallSale()
    {
        // The log call receives indexSale as text together with the stored PlayerPrefs "icon"
        // string.
        LogEventClickButtonSale(dataConfig.indexSale.ToString(), PlayerPrefs.GetString("icon"));

        if (dataConfig.firstTime == string.Empty)
        {
            dataConfig.firstTime = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());
            // Range(0, 100) yields 0–99, and %4 splits those 100 values into four groups of 25.
            // Offers 0, 1, 2 and the mapped 3→10 are therefore each picked with chance 1/4.
            int indexSale = UnityEngine.Random.Range(0, 100) % 4;
            if (indexSale < 3)
            {
                dataConfig.indexSale = indexSale;
                if (dataConfig.indexSale == 2)
                {
                    dataConfig.idProfitsSale = (listLock[UnityEngine.Random.Range(0, listLock.Count)]).idProduct;
                }
            }
            else
            {
                dataConfig.indexSale = 10;
            }
        }
        else
        {
            if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.timeShowSale)).TotalHours >= 2)
            {
                dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());

                // Once at least one day has passed since firstTime the pool is used; before that,
                // the scale-based chooser below runs.
                if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.firstTime)).TotalDays >= 1)
                {
                    List<int> list = new List<int>();
                    if (dataConfig.scaleSun == 2)
                    {
                        list.Add(1);
                    }

                    if (dataConfig.scaleCloud == 2)
                    {
                        list.Add(0);
                    }

                    // Here scaleLoa at 2 contributes offer 10 rather than 0.
                    if (dataConfig.scaleLoa == 2)
                    {
                        list.Add(10);
                    }

                    if (listLock.Count > 0)
                    {
                        list.Add(2);
                    }

                    if (dataConfig.indexOpenLastGround >= 5)
                    {
                        if (!dataConfig.SunRain100)
                        {
                            list.Add(3);
                        }

                        list.Add(4);

                        list.Add(5);
                    }
                    
                    // Offer 9 joins at indexOpenLastGround 9 or more, on top of offers 3–5, which
                    // joined at 5.
                    if (dataConfig.indexOpenLastGround >= 9)
                    {
                        list.Add(9);
                    }

                    if (!dataConfig.buyMonthPack)
                    {
                        list.Add(6);
                    }
                    
                    

                    // Offer 7 drops out once x5Offline is set, and offer 8 once buyFullAds is set.
                    if (!dataConfig.x5Offline)
                    {
                        list.Add(7);
                    }
                    
                    
                    
                    if (!dataConfig.buyFullAds)
                    {
                        list.Add(8);
                    }
                    
                    
                    
                    
                    
                   

                    // Empty pool: hide the button and return, keeping the previous indexSale and
                    // idProfitsSale.
                    if (list.Count == 0)
                    {
                        uIControl.saleBt.SetActive(false);
                        return;
                    }

                    // Example: only scaleSun is 2, listLock is empty, indexOpenLastGround is 3 and
                    // no flags are set. That gives [1, 6, 7, 8], each with chance 1/4.
                    dataConfig.indexSale = list[UnityEngine.Random.Range(0, list.Count)];
                }
                else
                {
                    // All three scale values at 2 gives the same 1/4 split over 0, 1, 2 and 10 as
                    // the first run.
                    if (dataConfig.scaleSun == 2 && dataConfig.scaleCloud == 2 && dataConfig.scaleLoa == 2)
                    {
                        int indexSale = UnityEngine.Random.Range(0, 100) % 4;
                        if (indexSale < 3)
                        {
                            dataConfig.indexSale = indexSale;
                        }
                        else
                        {
                            dataConfig.indexSale = 10;
                        }
                    }
                    else
                    {
                        // scaleCloud at 4 keeps offer 0 out. With scaleLoa also at 4 the choice is
                        // 2 or 1; with only scaleSun at 4 it is 2 or 10. Each side takes 50 of the
                        // 100 values mod 2. When listLock is empty the 2 side assigns nothing and
                        // the previous indexSale stays.
                        if (dataConfig.scaleCloud == 4)
                        {
                            if (dataConfig.scaleLoa == 4 || dataConfig.scaleSun == 4)
                            {
                                if (dataConfig.scaleLoa == 4)
                                {
                                    int indexSale = UnityEngine.Random.Range(0, 100) % 2;
                                    if (indexSale == 0)
                                    {
                                        if (listLock.Count > 0)
                                        {
                                            dataConfig.indexSale = 2;
                                        }
                                    }
                                    else
                                    {
                                        dataConfig.indexSale = 1;
                                    }
                                }
                                else
                                {
                                    int indexSale = UnityEngine.Random.Range(0, 100) % 2;
                                    if (indexSale == 0)
                                    {
                                        if (listLock.Count > 0)
                                        {
                                            dataConfig.indexSale = 2;
                                        }
                                    }
                                    else
                                    {
                                        dataConfig.indexSale = 10;
                                    }
                                }
                            }
                            else
                            {
                                // Over 0–99, %3 gives residue 0 for 34 values and residues 1 and 2
                                // for 33 each. So offer 1 has chance 0.34, offer 2 has 0.33 and
                                // offer 10 has 0.33.
                                int indexSale = UnityEngine.Random.Range(0, 100) % 3;
                                if (indexSale < 2)
                                {
                                    dataConfig.indexSale = indexSale + 1;
                                }
                                else
                                {
                                    dataConfig.indexSale = 10;
                                }
                            }
                        }
                        else
                        {
                            // With scaleLoa 4 and scaleSun 2 the result is 0, 1 or 2, with chances
                            // 0.34, 0.33 and 0.33. With scaleLoa 4 and any other scaleSun it
                            // becomes 2 if listLock has entries; otherwise it stays unchanged.
                            if (dataConfig.scaleLoa == 4)
                            {
                                if (dataConfig.scaleSun == 2)
                                {
                                    int indexSale = UnityEngine.Random.Range(0, 100) % 3;
                                    dataConfig.indexSale = indexSale;
                                }
                                else
                                {
                                    if (listLock.Count > 0)
                                    {
                                        dataConfig.indexSale = 2;
                                    }
                                }
                            }
                            else
                            {
                                // Residue 1 is remapped to 10, giving offer 0 with chance 0.34,
                                // offer 10 with 0.33 and offer 2 with 0.33.
                                int indexSale = UnityEngine.Random.Range(0, 100) % 3;
                                if (indexSale == 1)
                                {
                                    dataConfig.indexSale = 10;
                                }
                                else
                                {
                                    dataConfig.indexSale = indexSale;
                                }
                            }
                        }
                    }
                }

                // Same product-id step as in CallSale(bool): offer 2 draws from listLock, and
                // offer 5 draws from the four tier lists at 1/4 each.
                switch (dataConfig.indexSale)
                {
                    case 2:
                        if (listLock.Count > 0)
                        {
                            dataConfig.idProfitsSale = (listLock[UnityEngine.Random.Range(0, listLock.Count)]).idProduct;
                        }
                        break;
                    case 5:
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            dataConfig.idProfitsSale = (listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)])
                                .idProduct;
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                dataConfig.idProfitsSale =
                                    (listRare[UnityEngine.Random.Range(0, listRare.Count)]).idProduct;
                            }
                            else
                            {
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    dataConfig.idProfitsSale =
                                        (listComon[UnityEngine.Random.Range(0, listComon.Count)]).idProduct;
                                }
                                else
                                {
                                    dataConfig.idProfitsSale =
                                        (listUnComon[UnityEngine.Random.Range(0, listUnComon.Count)]).idProduct;
                                }
                            }
                        }

                        break;
                }
            }
        }

        // The gate sits after the reroll, so a blocked click still advances timeShowSale and may
        // change indexSale.
        if (dataConfig.indexTur <= 9)
        {
            uIControl.saleBt.SetActive(false);
            return;
        }

        if (!uIControl.saleBt.activeSelf)
        {
            uIControl.saleBt.SetActive(true);
        }

        // From here the offer is always shown: ChangeActiveAnimationProduct(false) runs first,
        // then uIControl.obj is closed so the offer opens with gameplayObj active.
        ChangeActiveAnimationProduct(false);
        if (uIControl.obj.activeSelf)
        {
            uIControl.obj.SetActive(false);
        }

        if (!uIControl.gameplayObj.activeSelf)
        {
            uIControl.gameplayObj.SetActive(true);
        }

        // Lazy creation and reuse work as in CallSale(bool); every click runs Init again and
        // starts another countdown coroutine.
        switch (dataConfig.indexSale)
        {
            case 0:
                if (sale0Scripts == null)
                {
                    GameObject sale0InScreen = Instantiate(sale0, uIControl.transform);
                    sale0Scripts = sale0InScreen.GetComponent<Sale0>();
                }

                sale0Scripts.Init();
                
                StartCoroutine(sale0Scripts.CountDownTimeSale());
                
                break;
            case 1:
                if (sale1Scripts == null)
                {
                    GameObject sale1InScreen = Instantiate(sale1, uIControl.transform);
                    sale1Scripts = sale1InScreen.GetComponent<Sale1>();
                }

                sale1Scripts.Init();
                StartCoroutine(sale1Scripts.CountDownTimeSale());
                
                break;
            case 2:
                if (sale2Scripts == null)
                {
                    GameObject sale2InScreen = Instantiate(sale2, uIControl.transform);
                    sale2Scripts = sale2InScreen.GetComponent<Sale2>();
                }

                sale2Scripts.Init(dataConfig.idProfitsSale);
                StartCoroutine(sale2Scripts.CountDownTimeSale());
                
                break;

            case 3:
                if (sale3Scripts == null)
                {
                    GameObject sale3InScreen = Instantiate(sale3, uIControl.transform);
                    sale3Scripts = sale3InScreen.GetComponent<Sale3>();
                }

                sale3Scripts.Init();
                StartCoroutine(sale3Scripts.CountDownTimeSale());
                
                break;

            case 4:
                if (sale4Scripts == null)
                {
                    GameObject sale4InScreen = Instantiate(sale4, uIControl.transform);
                    sale4Scripts = sale4InScreen.GetComponent<Sale4>();
                }

                sale4Scripts.Init();
                StartCoroutine(sale4Scripts.CountDownTimeSale());
                
                break;
            case 5:
                if (sale5Scripts == null)
                {
                    GameObject sale5InScreen = Instantiate(sale5, uIControl.transform);
                    sale5Scripts = sale5InScreen.GetComponent<Sale5>();
                }

                sale5Scripts.Init(dataConfig.idProfitsSale);
                StartCoroutine(sale5Scripts.CountDownTimeSale());
                
                break;
            case 6:
                if (sale6Scripts == null)
                {
                    GameObject sale6InScreen = Instantiate(sale6, uIControl.transform);
                    sale6Scripts = sale6InScreen.GetComponent<Sale6>();
                }

                sale6Scripts.Init();
                
                StartCoroutine(sale6Scripts.CountDownTimeSale());
                
                break;
            
            case 7:
                if (sale7Scripts == null)
                {
                    GameObject sale7InScreen = Instantiate(sale7, uIControl.transform);
                    sale7Scripts = sale7InScreen.GetComponent<Sale7>();
                }

                sale7Scripts.Init();
                
                StartCoroutine(sale7Scripts.CountDownTimeSale());
                
                break;
                
            case 8:
                if (sale8Scripts == null)
                {
                    GameObject sale8InScreen = Instantiate(sale8, uIControl.transform);
                    sale8Scripts = sale8InScreen.GetComponent<Sale8>();
                }

                sale8Scripts.Init();
                
                StartCoroutine(sale8Scripts.CountDownTimeSale());
                
                break;
                
            case 9:
                if (sale9Scripts == null)
                {
                    GameObject sale9InScreen = Instantiate(sale9, uIControl.transform);
                    sale9Scripts = sale9InScreen.GetComponent<Sale9>();
                }

                sale9Scripts.Init();
                
                StartCoroutine(sale9Scripts.CountDownTimeSale());
                
                break;
                
            case 10:
                if (sale10Scripts == null)
                {
                    GameObject sale10InScreen = Instantiate(sale10, uIControl.transform);
                    sale10Scripts = sale10InScreen.GetComponent<Sale10>();
                }

                sale10Scripts.Init();
                
                StartCoroutine(sale10Scripts.CountDownTimeSale());
                
                break;
        }
    }

    /// <summary>
    /// Forces a reroll immediately, skipping both the two-hour wait and the first-run setup, and
    /// stamps timeShowSale so the next timed reroll counts from this call. It reads firstTime but
    /// never sets it, so firstTime must already hold a stamp. Only indexSale and idProfitsSale
    /// change; the one UI effect is hiding saleBt when the pool is empty. The pool and the fallback
    /// chooser match those of CallSale().
    /// </summary>
    public void GetNewSale()
    {
        dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());

        if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.firstTime)).TotalDays >= 1)
        {
            List<int> list = new List<int>();

            if (dataConfig.scaleSun == 2)
            {
                list.Add(1);
            }

            if (dataConfig.scaleCloud == 2)
            {
                list.Add(0);
            }

            if (dataConfig.scaleLoa == 2)
            {
                list.Add(10);
            }

            if (listLock.Count > 0)
            {
                list.Add(2);
            }

            if (dataConfig.indexOpenLastGround >= 5)
            {
                if (!dataConfig.SunRain100)
                {
                    list.Add(3);
                }

                list.Add(4);
                
                list.Add(5);
            }


            if (dataConfig.indexOpenLastGround >= 9)
            {
                list.Add(9);
            }
            
            if (!dataConfig.buyMonthPack)
            {
                list.Add(6);
            }

            if (!dataConfig.x5Offline)
            {
                list.Add(7);
            }
                    
            if (!dataConfig.buyFullAds)
            {
                list.Add(8);
            }
                    
                    

                   

            // Empty pool: the button is hidden and the previous offer values are kept.
            if (list.Count == 0)
            {
                uIControl.saleBt.SetActive(false);
                return;
            }

            // Logs the pool size before the pick.
            Debug.Log(list.Count);
            dataConfig.indexSale = list[UnityEngine.Random.Range(0, list.Count)];
        }
        else
        {
            if (dataConfig.scaleSun == 2 && dataConfig.scaleCloud == 2 && dataConfig.scaleLoa == 2)
            {
                int indexSale = UnityEngine.Random.Range(0, 100) % 4;
                if (indexSale < 3)
                {
                    dataConfig.indexSale = indexSale;
                }
                else
                {
                    dataConfig.indexSale = 10;
                }
            }
            else
            {
                if (dataConfig.scaleCloud == 4)
                {
                    if (dataConfig.scaleLoa == 4 || dataConfig.scaleSun == 4)
                    {
                        if (dataConfig.scaleLoa == 4)
                        {
                            int indexSale = UnityEngine.Random.Range(0, 100) % 2;
                            if (indexSale == 0)
                            {
                                if (listLock.Count > 0)
                                {
                                    dataConfig.indexSale = 2;
                                }
                            }
                            else
                            {
                                dataConfig.indexSale = 1;
                            }
                        }
                        else
                        {
                            int indexSale = UnityEngine.Random.Range(0, 100) % 2;
                            if (indexSale == 0)
                            {
                                if (listLock.Count > 0)
                                {
                                    dataConfig.indexSale = 2;
                                }
                            }
                            else
                            {
                                dataConfig.indexSale = 10;
                            }
                        }
                    }
                    else
                    {
                        int indexSale = UnityEngine.Random.Range(0, 100) % 3;
                        if (indexSale < 2)
                        {
                            dataConfig.indexSale = indexSale + 1;
                        }
                        else
                        {
                            dataConfig.indexSale = 10;
                        }
                    }
                }
                else
                {
                    if (dataConfig.scaleLoa == 4)
                    {
                        if (dataConfig.scaleSun == 2)
                        {
                            int indexSale = UnityEngine.Random.Range(0, 100) % 3;
                            dataConfig.indexSale = indexSale;
                        }
                        else
                        {
                            if (listLock.Count > 0)
                            {
                                dataConfig.indexSale = 2;
                            }
                        }
                    }
                    else
                    {
                        int indexSale = UnityEngine.Random.Range(0, 100) % 3;
                        if (indexSale == 1)
                        {
                            dataConfig.indexSale = 10;
                        }
                        else
                        {
                            dataConfig.indexSale = indexSale;
                        }
                    }
                }
            }
        }

        // Offers 2 and 5 get a product id in the same way as in the other two choosers.
        switch (dataConfig.indexSale)
        {
            case 2:
                if (listLock.Count > 0)
                {
                    dataConfig.idProfitsSale = (listLock[UnityEngine.Random.Range(0, listLock.Count)]).idProduct;
                }
                break;
            case 5:
                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    dataConfig.idProfitsSale = (listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)])
                        .idProduct;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        dataConfig.idProfitsSale =
                            (listRare[UnityEngine.Random.Range(0, listRare.Count)]).idProduct;
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            dataConfig.idProfitsSale =
                                (listComon[UnityEngine.Random.Range(0, listComon.Count)]).idProduct;
                        }
                        else
                        {
                            dataConfig.idProfitsSale =
                                (listUnComon[UnityEngine.Random.Range(0, listUnComon.Count)]).idProduct;
                        }
                    }
                }

                break;
        }
    }


    public void showRate()
    {
        popupRate.SetActive(true);
    }

    /// <summary>
    /// Spawns six coin effects at the mission image, one every 0.1 seconds, so the last one appears
    /// about half a second after the first.
    /// </summary>
    IEnumerator runInitCoin()
    {
        for (int i = 0; i < 6; i++)
        {
            InitCoin(uIControl.missionImg.gameObject.transform);
            yield return new WaitForSeconds(.1f);
        }
    }

    /// <summary>
    /// The share call runs on every press. The 30-gem reward and the hiding of the button happen
    /// only while PlayerPrefs "shareFB" reads 0, and that flag is set to 1 right after the first
    /// share call returns.
    /// </summary>
    public void shareFB()
    {
        if (PlayerPrefs.GetInt("shareFB") == 0)
        {
            Fbcontrol.Instance.ShareFb();
            PlayerPrefs.SetInt("shareFB", 1);
            // Gem and CashEarn both grow by the reward amount.
            Gem += 30;
            CashEarn += 30;
            // i runs from 0 through 6 inclusive, so seven gem effects are spawned.
            for (int i = 0; i <= 6; i++)
            {
                InitGem(btnShareFB.transform);
            }

            btnShareFB.SetActive(false);
        }
        else
        {
            Fbcontrol.Instance.ShareFb();
        }
    }

    /// <summary>
    /// One-time 50-gem reward tied to the PlayerPrefs "likeFB" flag; later presses only open the
    /// page. The passed object is moved to sibling position 5 under its parent, which changes its
    /// order in the hierarchy and in UI drawing.
    /// </summary>
    public void likeFB(GameObject like)
    {
        if (PlayerPrefs.GetInt("likeFB") == 0)
        {
            Application.OpenURL("https://fanpage.example/farm-game");
            like.transform.SetSiblingIndex(5);
            PlayerPrefs.SetInt("likeFB", 1);
            Gem += 50;
            CashEarn += 50;
            // The seven gem effects start at btnLikeFB's transform.
            for (int i = 0; i <= 6; i++)
            {
                InitGem(btnLikeFB.transform);
            }

            btnLikeFB.SetActive(false);
        }
        else
        {
            Application.OpenURL("https://fanpage.example/farm-game");
        }
    }


    /// <summary>
    /// Same once-only pattern, keyed on its own PlayerPrefs flag. The first press opens the channel
    /// page, pays 30 gems, spawns seven effects at btnYoutube and hides that button; later presses
    /// only open the page.
    /// </summary>
    public void yotube()
    {
        if (PlayerPrefs.GetInt("subYoutube") == 0)
        {
            Application.OpenURL("https://videos.example/channel/farm-game");
            PlayerPrefs.SetInt("subYoutube", 1);
            Gem += 30;
            CashEarn += 30;
            for (int i = 0; i <= 6; i++)
            {
                InitGem(btnYoutube.transform);
            }

            btnYoutube.SetActive(false);
        }
        else
        {
            Application.OpenURL("https://videos.example/channel/farm-game");
        }
    }


    /// <summary>
    /// Toggles the given panel only while stateGame is normal; in other states the panel is left as
    /// it is. The mission report runs whatever the state and whether the panel opened or closed. It
    /// is keyed on the GameObject's name: four names map to mission ids 14, 12, 15 and 13, each
    /// advanced by 1, and any other name reports nothing.
    /// </summary>
    public void showPanelTrangTri(GameObject panel)
    {
        if (stateGame == StateGame.normal)
        {
            // activeInHierarchy is tested, so a panel under an inactive parent reads as closed and
            // is set active.
            if (panel.activeInHierarchy)
            {
                panel.SetActive(false);
            }
            else
            {
                panel.SetActive(true);
            }
        }

        // Name comparison with == is exact and case-sensitive.
        if (panel.name == "ShopHangRao")
        {
            CheckMission(14, 1);
        }
        else
        {
            if (panel.name == "ShopTuong")
            {
                CheckMission(12, 1);
            }
            else
            {
                if (panel.name == "ShopDogCat")
                {
                    CheckMission(15, 1);
                }
                else
                {
                    if (panel.name == "ShopCar")
                    {
                        CheckMission(13, 1);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Requests the purchase and hides panelSale immediately, without waiting for the callback
    /// handed to BuyProductID. The callback scans every dataZiggProducts record. Where the record's
    /// base product has qualityItem 0 and the record's index is 0, it removes that product from
    /// listLock and sets the record's index to 1.
    /// </summary>
    public void unlockAllCommon()
    {
        IapControl.Instance.BuyProductID("unlockallcommon", () =>
        {
            for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
            {
                // The tier test reads qualityItem from the GetBaseProduct result for the record's
                // idProduct.
                if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == 0 &&
                    dataConfig.dataZiggProducts[i].index == 0)
                {
                    listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct));
                    dataConfig.dataZiggProducts[i].index = 1;
                }
            }

            dataConfig.buyAllCommon = true;
        });

        panelSale.SetActive(false);
    }

    /// <summary>
    /// Same steps as unlockAllCommon, but with qualityItem 1 and the "unlockalluncommon" product
    /// id; the callback sets buyAllUncommon.
    /// </summary>
    public void unlockAllUncommon()
    {
        IapControl.Instance.BuyProductID("unlockalluncommon", () =>
        {
            for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
            {
                if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == 1 &&
                    dataConfig.dataZiggProducts[i].index == 0)
                {
                    listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct));
                    dataConfig.dataZiggProducts[i].index = 1;
                }
            }

            dataConfig.buyAllUncommon = true;
        });

        panelSale.SetActive(false);
    }

    /// <summary>
    /// The callback scans every dataZiggProducts record and raises records at index 1 with
    /// qualityItem 4 to index 2. Records still at index 0 are left alone, and listLock is not
    /// touched.
    /// </summary>
    public void unlockAllVip()
    {
        IapControl.Instance.BuyProductID("unlockallvip", () =>
        {
            for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
            {
                if (dataConfig.dataZiggProducts[i].index == 1 &&
                    GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == 4)
                {
                    dataConfig.dataZiggProducts[i].index = 2;
                }
            }

            dataConfig.buyAllvip = true;
        });

        panelSale.SetActive(false);
    }


    /// <summary>
    /// Matches on the substring "golden" in idProduct rather than on quality;
    /// String.Contains(string) is ordinal and case-sensitive. Each matching record at index 0 is
    /// raised to 1, and listLock is left unchanged.
    /// </summary>
    public void unlockAllGolden()
    {
        IapControl.Instance.BuyProductID("unlockallgoldenplant", () =>
        {
            for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
            {
                if (dataConfig.dataZiggProducts[i].index == 0 &&
                    dataConfig.dataZiggProducts[i].idProduct.Contains("golden"))
                {
                    dataConfig.dataZiggProducts[i].index = 1;
                }
            }

            dataConfig.buyGolden = true;
        });

        panelSale.SetActive(false);
    }


    /// <summary>
    /// After eight seconds of scaled game time, plays the animator state "out". The caller must
    /// start it with StartCoroutine for the wait to run.
    /// </summary>
    public IEnumerator hideGameObject(Animator hideObject)
    {
        yield return new WaitForSeconds(8);
        hideObject.Play("out");
    }
}
