/*
 * Connects the game to the in-app purchase plugin. It registers handlers for purchase, failure,
 * restore failure and verification events, opens the store, and starts purchases by product
 * identifier. Results come back only through those handlers, which log details and show a native
 * message; none of them changes player data.
 */
using UnityEngine;

public class GamePluginsManagerScript : MonoBehaviour {
    public void InitializeInAppPurchasePlugin() {
        // Listeners are added before loadStore, and purchase results reach these handlers only
        // after this method has run.
        InAppPurchaseManager.instance.addEventListener("product_bought", OnProductBought);
        InAppPurchaseManager.instance.addEventListener("transaction_failed", OnTransactionFailed);
        InAppPurchaseManager.instance.addEventListener("restore_transaction_failed", OnRestoreTransactionFailed);
        InAppPurchaseManager.instance.addEventListener("verification_responce", OnVerificationResponce);
        InAppPurchaseManager.instance.loadStore();
    }

    // Game Manual Methods ---------------------------------
    public void BuyItem(string productId) {
        InAppPurchaseManager.instance.buyProduct(productId);
    }

    // Game Events Methods ---------------------------------
    private void OnProductBought(CEvent e) {
        // The as cast gives null when the event carries another type, and the property reads below
        // would then throw.
        IOSStoreKitResponce storeKitResponce = e.data as IOSStoreKitResponce;
        Debug.Log("STORE KIT GOT BUY: " + storeKitResponce.productIdentifier);
        Debug.Log("RECEIPT: " + storeKitResponce.receipt);
        IOSNative.showMessage("Success", "product " + storeKitResponce.productIdentifier + " is purchased");
    }

    private void OnRestoreTransactionFailed() {
        IOSNative.showMessage("Fail", "Restore Failed");
    }

    private void OnTransactionFailed(CEvent e) {
        IOSStoreKitResponce storeKitResponce = e.data as IOSStoreKitResponce;
        IOSNative.showMessage("Fail", storeKitResponce.error);
    }

    private void OnVerificationResponce(CEvent e) {
        IOSStoreKitVerificationResponce response = e.data as IOSStoreKitVerificationResponce;
        IOSNative.showMessage("Verification", "Transaction verification status: " + response.status.ToString());
        Debug.Log("ORIJINAL JSON ON: " + response.orijinalJSON);
    }

}
