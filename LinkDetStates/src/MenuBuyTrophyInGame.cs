/*
 * An in-game popup for buying diamonds, with the current popup kept in the static m_Current.
 * Create destroys any previous popup, instantiates the prefab under the game UI camera, stores the
 * close callback and requests product data; OnResponseProductData then fills the grid with six
 * tiles. A tile click reaches OnBuyTrophy, whose sender name is a 1-based index into
 * mProductInfoArray, and BuyProduct starts the payment behind a loading popup. OnExit fades the
 * popup out, destroys it half a second later and invokes the callback.
 */
using UnityEngine;
using Protocol;

public class MenuBuyTrophyInGame : FadeInOutComponent
{
    public UIGrid mGrid;

    int mProductIndex;
    ProductInfo[] mProductInfoArray;

    static MenuBuyTrophyInGame m_Current;
    /// <summary>
    /// True only while a current popup exists and its object is active; afterPurachse deactivates
    /// it on success, which makes this false while m_Current is still set.
    /// </summary>
    public static bool IsShowing
    {
        get
        {
            if (m_Current != null && NGUITools.GetActive(m_Current.gameObject))
                return true;

            return false;
        }
    }

    public static void Close()
    {
        if (m_Current != null)
            m_Current.OnExit();
    }

    callback msgCallback;
    public static MenuBuyTrophyInGame Create(callback _callback)
    {
        ReleaseObject();

        GameObject obj = GameObject.Instantiate(Resources.Load("UI/Normal/MenuBuyTrophyInGame")) as GameObject;
        GameObject parent = ssGame.UICamera.gameObject;

        // Resets the in-game emergent gas add type to none when the popup opens.
        if (MenuInGame.HasInstance)
            MenuInGame.Instance.emergentGas.SetAddGasType(MenuInGame.AddGasType.none, 0, 0);

        if (parent != null)
        {
            obj.transform.parent = parent.transform;
            obj.transform.localPosition = new Vector3(0, 0, -10f);
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }
        MenuBuyTrophyInGame com = obj.GetComponent<MenuBuyTrophyInGame>();

        // Set before the product request so the response handler finds this popup; a response
        // arriving after release sees null and builds nothing.
        m_Current = com;
        com.msgCallback = _callback;

        RechargeManager.Instance.RequestProductData(OnResponseProductData);

        return com;
    }

    public static void OnResponseProductData(ProductInfo[] data)
    {
        // BuyTrophy is raised here and lowered again in OnExit.
        ssGameWorld.Instance.BuyTrophy = true; 
        ssLogger.Log("IAP MODE : OnResponseProductData");
        if (m_Current != null)
        {
            m_Current.mProductInfoArray = data;
            // Reads entries 0 to 5 of data and names the tiles "1" to "6"; BuyProduct subtracts
            // one, so the tile named "3" buys data[2].
            for (int i = 0; i < 6; i++)
            {
                ProductInfo info = data[i];
                GameObject obj = GameObject.Instantiate(Resources.Load("UI/Normal/GameBuyDiamondItem")) as GameObject;
                obj.name = (i + 1).ToString();
                obj.transform.parent = m_Current.mGrid.transform;
                // Each tile gets an x offset of 130 times its index; Reposition below then lays
                // them out by the grid's own settings.
                obj.transform.localPosition = new Vector3(130 * i, 0f, -1);
                obj.transform.localScale = Vector3.one;
                obj.transform.Find("Label").GetComponent<UILabel>().text = "x" + info.Money;
                obj.transform.Find("LabelQB").GetComponent<UILabel>().text = info.Price;
                // Points the tile's button at this popup so its click reaches OnBuyTrophy.
                obj.GetComponentInChildren<UIButtonMessage>().target = m_Current.gameObject;
            }
            m_Current.mGrid.Reposition();
        }
    }

    void OnDestroy()
    {
        // Releases only when this is the current popup, so destroying an older popup can't clear a
        // newer popup's reference.
        if (m_Current == this)
            ReleaseObject();
    }

    public static void ReleaseObject(float delay = 0f)
    {
        if (m_Current != null)
        {
            // The delayed destroy lets the fade play out, while m_Current is cleared at once so
            // IsShowing and the response handler stop seeing the popup.
            GameObject.Destroy(m_Current.gameObject, delay);
            m_Current = null;
        }
    }

    void OnBuyTrophy(GameObject sender)
    {
        TransScr.ReportEvent("show_diamond_shop", true);
        TransScr.ReportEvent("jump_diamond_shop_gas", true);

        TransScr.ReportEvent("jump_diamond_shop", true);

        int idx = 0;
        // A sender name that isn't an integer is ignored and no purchase starts.
        if (int.TryParse(sender.name, out idx))
            ShowPurchaseDialog(idx);
    }


    void ShowPurchaseDialog(int productIndex)
    {
        mProductIndex = productIndex;

        BuyProduct();
    }


    void BuyProduct()
    {
        TransScr.ReportEvent("buy_diamond_click", true);
        TransScr.TrackEventBegin("buy_diamond_click_time", string.Empty);

        // ForceCreate is raised only around this one Create call.
        MenuLoading.ForceCreate = true;
        MenuLoading.Create("connecting iap service, plase wait");
        MenuLoading.ForceCreate = false;

        // mProductIndex is 1-based, hence the minus one; the product id string is built from the
        // product's Money value rather than taken from the response.
        PayManager.ClickBuyTrophy(new ProductInfo() { ProductId = "com.lanmeza.viberinfiniteracer." + mProductInfoArray[mProductIndex - 1].Money + "Diamonds", Money = mProductInfoArray[mProductIndex - 1].Money }, afterPurachse, false);
    }


    void afterPurachse(Tencent.iMSDK.IMResult result)
    {
        // With RetCode 1 it refreshes the trophy count, requests one emergent gas purchase and
        // hides the popup; the loading popup is released in every case.
        if (result.RetCode == 1)
        {
            ssPlayerInfo.RequestGetTrophy(false);
            ssEmergentGasData.RequestBuyEmergentGas(1);
            this.gameObject.SetActive(false);
        }
        MenuLoading.ReleaseObject();
    }

    public void Awake()
    {
        // Awake runs during Instantiate, so payment preparation happens before Create returns.
        PayManager.prepare();
    }

    void OnExit()
    {
        ssGameWorld.Instance.BuyTrophy = false;
        // The callback runs after ReleaseObject, so it already sees m_Current as null.
        Visable(false);
        ReleaseObject(0.5f);
        msgCallback();
        MenuInGame.Refresh();
    }
}
