/*
 * Shows a set of purchase buttons. Each click handler passes its own fixed product identifier
 * string to the plugins manager's BuyItem and logs which button was pressed. No result is handled
 * here: purchase outcomes arrive through the plugins manager's event handlers, and the popup stays
 * open until the inherited exit handler destroys it.
 */
using UnityEngine;

public class InAppPopupScript : BasePopupScript {

    void On50DiamondPackClicked(GameObject buttonObject) {
        GameAppManagerInstance.GamePluginsManager.BuyItem("50");
        Debug.Log("On50DiamondPackClicked");
    }

    void On130DiamondPackClicked(GameObject buttonObject) {
        GameAppManagerInstance.GamePluginsManager.BuyItem("130");
        Debug.Log("On130DiamondPackClicked");
    }

    void On275DiamondPackClicked(GameObject buttonObject) {
        GameAppManagerInstance.GamePluginsManager.BuyItem("275");
        Debug.Log("On275DiamondPackClicked");
    }

    void On750DiamondPackClicked(GameObject buttonObject) {
        GameAppManagerInstance.GamePluginsManager.BuyItem("750");
        Debug.Log("On750DiamondPackClicked");
    }

    void On1500DiamondPackClicked(GameObject buttonObject) {
        GameAppManagerInstance.GamePluginsManager.BuyItem("1500");
        Debug.Log("On1500DiamondPackClicked");
    }

    void On3750DiamondPackClicked(GameObject buttonObject) {
        GameAppManagerInstance.GamePluginsManager.BuyItem("3750");
        Debug.Log("On3750DiamondPackClicked");
    }
    
} // end of class InAppPopupScript
