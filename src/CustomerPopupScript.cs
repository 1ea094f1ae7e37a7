/*
 * Drives a customer offer popup tied to a tile, deciding whether the player can fill the tile's
 * current offer from inventory or by paying diamonds. Each button handler gets the
 * CustomerTileScript from ThisGameObject and uses the tile's indices to read the player inventory
 * list and the customer offers list. ThisGameObject must therefore be set through
 * GetRespectiveObject before any click. Results are reported only by raising the public SellItem,
 * ReturnBack and PleaseWait flags, which this class never clears.
 */
using UnityEngine;

public class CustomerPopupScript : BasePopupScript {

    public UISprite CustomerSprite;
    public UILabel CustomerName;
    public UILabel CustomerMessage;
    public UILabel CustomerDemand;
    public UILabel PlayerStats;
    public UISprite ItemIcon;
    public UILabel CompleteByDiamondsLabel;

    [HideInInspector]
    public bool SellItem = false;
    [HideInInspector]
    public bool ReturnBack = false;
    [HideInInspector]
    public bool PleaseWait = false;

    public GameObject NotEnoughItemAmountPopup;

    // Sure button
    void OnYesSureClicked(GameObject buttonObject) {
        CustomerTileScript _customerTile = ThisGameObject.GetComponent<CustomerTileScript>();

        // When the player has too few items, for example 3 owned against an offer of 5, the
        // offer's diamond price is shown and the shortage popup opens instead of a sale.
        if (GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[_customerTile.PlayerInventoryItemIndex].ItemAmount < GameAppManagerInstance.GameInventoryManager.CustomerOffersList[_customerTile.CurrentCustomerOfferIndex].ItemAmount) {
            CompleteByDiamondsLabel.text = "Complete for  : " + GameAppManagerInstance.GameInventoryManager.CustomerOffersList[_customerTile.CurrentCustomerOfferIndex].PayInDiamonds.ToString();
            NotEnoughItemAmountPopup.SetActive(true);
        } else {
            SellItem = true;

            GameAppManagerInstance.GameSoundManager.PlantSellSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.PlantSellSound.clip);
        }
    }

    void OnNoSorryClicked(GameObject buttonObject) {
        ReturnBack = true;
    }

    void OnPleaseWaitClicked(GameObject buttonObject) {
        PleaseWait = true;
    }

    void OnNotEnoughItemPopupClicked(GameObject buttonObject) {
        NotEnoughItemAmountPopup.SetActive(false);
    }

    void OnCompleteForDiamondsClicked(GameObject buttonObject) {
        CustomerTileScript _customerTile = ThisGameObject.GetComponent<CustomerTileScript>();

        // With 10 diamonds and a price of 7, the player is left with 3 and SellItem is raised.
        // Inventory amounts are not changed here.
        if (GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds >= GameAppManagerInstance.GameInventoryManager.CustomerOffersList[_customerTile.CurrentCustomerOfferIndex].PayInDiamonds) {
            GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds -= GameAppManagerInstance.GameInventoryManager.CustomerOffersList[_customerTile.CurrentCustomerOfferIndex].PayInDiamonds;

            NotEnoughItemAmountPopup.SetActive(false);

            SellItem = true;

            GameAppManagerInstance.GameSoundManager.PlantSellSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.PlantSellSound.clip);
        } else {
            // The shortage popup is hidden in both branches, so the in-app popup is added in place
            // of it rather than on top of it.
            NotEnoughItemAmountPopup.SetActive(false);

            // Not enough diamonds opens the in-app popup under the tile's PopupParent.
            NGUITools.AddChild(_customerTile.PopupParent, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_INAPP));
        }
    }
} // end of class CustomerPopupScript
