// Stand-in for the billing service: every purchase answers unpaid. Only a test's own call completes one,
// which then reaches CallbacksController.instance.InAppCallBacks with the product's id.
using UnityEngine;

public class InAppController : MonoBehaviour
{
    public static InAppController instance;
    public string[] NonConsumableProducts = { "remove_ads", "unlock_all_levels", "unlock_all_trucks", "unlock_everything", "all_levels", "all_trucks" };

    void Awake()
    {
        instance = this;
    }

    public void BuyProduct(string productId) => Debug.Log("[billing] " + productId + ": not paid");

    internal void CompletePurchase(string productId) => CallbacksController.instance.InAppCallBacks(productId);
}
