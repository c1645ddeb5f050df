// Stand-ins, not the real services: Unity's scene loading and URL escaping, its ad service and its
// in-app billing, as src/ calls them. Ads are printed instead of shown. The store never takes a
// payment: every purchase is answered as unpaid.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(string name)
        {
            engine.requested_scene = name;
        }
    }
}

namespace UnityEngine.Networking
{
    public static class UnityWebRequest
    {
        public static string EscapeURL(string text)
        {
            return System.Net.WebUtility.UrlEncode(text);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // An ad is ready once the service is initialised; a test may take that back.
        public static bool initialized;

        public static void Initialize(string game_id)
        {
            initialized = true;
        }

        public static bool IsReady(string placement)
        {
            return initialized;
        }

        // The player watches the ad to its end.
        public static void Show(string placement, ShowOptions options)
        {
            engine.say("ad: " + placement);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public string id;

        public Product(string id)
        {
            this.id = id;
        }
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    // The purchase button: a tap asks the store, which answers unpaid.
    public class purchase_button : MonoBehaviour
    {
        public string product_id;
        public Action<Product, PurchaseFailureReason> purchase_failed;

        void OnMouseUp()
        {
            purchase_failed?.Invoke(new Product(product_id), PurchaseFailureReason.PaymentDeclined);
        }
    }
}
