using UnityEngine;

/// <summary>
/// Base for popups: grabs the app manager when created and passes Awake and Update to virtual
/// hooks.
/// </summary>
public class BasePopupScript : MonoBehaviour {

    // game manager references
    protected GameAppManagerScript GameAppManagerInstance = null;

    // -----------------------------------------
    public GameObject ThisGameObject;
    // -----------------------------------------

    void Awake() {
        // GameAppManagerScript.Instance must already exist when a popup is spawned; otherwise the
        // next line throws.
        GameAppManagerInstance = GameAppManagerScript.Instance;

        // Opening any popup stops world dragging so the world does not pan under the popup.
        GameAppManagerInstance.IsWorldDragging = false;

        OnAwake();
    }

    // Update is called once per frame
    void Update() {
        OnUpdate();
    }

    public virtual void OnAwake() {
    }

    public virtual void OnUpdate() {
    }

    public virtual void Initialize() {
    }

    public virtual void ExitPopup() {
    }

    // function callback from the exit button's message, exiting popup
    void OnExitPopupClicked(GameObject buttonObject) {
        GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);

        ExitPopup();

        Destroy(this.gameObject);
    }

    public void GetRespectiveObject(GameObject go) {
        ThisGameObject = go;
    }

} // end of class BasePopupScript
