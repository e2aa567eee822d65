/*
 * Gives the game one purchase entry point: the RechargeManager singleton forwards each call to an
 * IAPBase component, which Init must set first. Init creates a persistent IAPManager object
 * carrying the IAPDefault placeholder when no object of that name exists. IAPBase parses product
 * rows once from a local binary config into a dictionary keyed by product id plus an array copy,
 * which RequestProductData passes to its callback. IAPDefault answers any purchase with a
 * not-supported popup and builds hint text from the cached array.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductInfo
{
    public string ProductId;
    public string Money;
    public string Price;
    public string Description;
    /// <summary>
    /// False when loaded with needValidProduct, true otherwise.
    /// </summary>
    public bool Valid;
}

public abstract class IAPBase : MonoBehaviour
{
    /// <summary>
    /// A repeated product id overwrites the earlier row, so the array can hold fewer entries than
    /// the config.
    /// </summary>
    protected Dictionary<string, ProductInfo> mProductDatas = new Dictionary<string,ProductInfo>();
    protected ProductInfo[] mProductDataArray;

    public abstract void BuyProduct(string productId);
    public abstract bool NeedInGamePurchasePage();
    public abstract bool IsAvaiable();
    public abstract string GetRechargeHint(int productIndex);
    public abstract string GetStoreNotAvialableHint();

    public virtual void Awake()
    {
    }

    protected void LoadIAPData(bool needValidProduct)
    {
        // Runs once; after the array exists, later calls and their needValidProduct value change
        // nothing.
        if (mProductDataArray == null)
        {
            TextAsset asset = Resources.Load("LocalConfig/IapProductData_lanmeza") as TextAsset;
            SSRes.IapProductData[] products = ResourceManager.GetTDRData<SSRes.IapProductData>(asset.bytes);

            if (products.Length > 0)
            {
                for (int i = 0; i < products.Length; ++i)
                {
                    SSRes.IapProductData productData = products[i];
                    string productId = StringUtility.UTF8BytesToString(ref productData.szProductName);

                    ProductInfo product = new ProductInfo();
                    product.ProductId = productId;
                    product.Money = productData.iMoney.ToString();
                    product.Price = StringUtility.UTF8BytesToString(ref productData.szPrice);
                    product.Valid = needValidProduct ? false:true;
                    mProductDatas[productId] = product;
                }
            }

            // GetRechargeHint's productIndex indexes this array, in the dictionary's value order.
            mProductDataArray = new ProductInfo[mProductDatas.Count];
            mProductDatas.Values.CopyTo(mProductDataArray, 0);

            Resources.UnloadAsset(asset);
        }
    }

    public virtual void RequestProductData(OnResponseProductInfo callback)
    {
        LoadIAPData(false);
        if (callback != null)
        {
            // The callback gets the shared array itself, so changes it makes are seen by later
            // hints.
            callback(mProductDataArray);
        }
    }
}

// Mock iap
public class IAPDefault : IAPBase
{
    public override void BuyProduct(string productId)
    {
        // Invoke looks the method up by name after 0.2 seconds, so renaming ShowNotSupportDialog
        // breaks it.
        Invoke("ShowNotSupportDialog", 0.2f);
    }

    public override bool NeedInGamePurchasePage()
    {
        return true;
    }

    private void ShowNotSupportDialog()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done,
            gameObject, 
            null, null, 
            "IAP Not Support On This Platform");
    }

    public override bool IsAvaiable()
    {
        return true;
    }

    public override string GetRechargeHint(int productIndex)
    {
        // Needs product data loaded first; the array is null until RequestProductData or
        // LoadIAPData has run.
        return string.Format(Localization.instance.Get("QB2Trophy"),
            mProductDataArray[productIndex].Price, 
           mProductDataArray[productIndex].Money);
    }

    public override string GetStoreNotAvialableHint()
    {
        return Localization.instance.Get("SKStoreNotAvaiable");
    }
}

public class RechargeManager
{
    private static RechargeManager sInstance;
    private IAPBase mIAPBase;

    public static RechargeManager Instance
    {
        get 
        {
            if (sInstance == null)
            {
                sInstance = new RechargeManager();
            }
            return sInstance;
        }
    }

    public void Init()
    {
        GameObject go = GameObject.Find("IAPManager");

        if (go == null)
        {
            go = new GameObject("IAPManager");
            // Kept across scene loads so the purchase component outlives the scene that called
            // Init.
            GameObject.DontDestroyOnLoad(go);

            mIAPBase = go.AddComponent<IAPDefault>();
        }
    }

    public void RequestProductData(OnResponseProductInfo callback)
    {
        mIAPBase.RequestProductData(callback);
    }


    public void BuyProduct(string productId)
    {
        mIAPBase.BuyProduct(productId);
    }

    public bool NeedInGamePurchasePage()
    {
        return mIAPBase.NeedInGamePurchasePage();
    }

    public bool IsAvaiable()
    {
        return mIAPBase.IsAvaiable();
    }

    public string GetRechargeHint(int productIndex)
    {
        return mIAPBase.GetRechargeHint(productIndex);
    }

    public string GetStoreNotAvialableHint()
    {
        return mIAPBase.GetStoreNotAvialableHint();
    }
}
