using UnityEngine;

/// <summary>
/// Base for items inside popups: grabs the app manager when created and passes Awake to a virtual
/// hook, as BaseTileScript does for tiles.
/// </summary>
public class BaseItemScript : MonoBehaviour {

    // game manager references
    protected GameAppManagerScript GameAppManagerInstance;

    void Awake() {
        GameAppManagerInstance = GameAppManagerScript.Instance;

        OnAwake();
    }

    public virtual void OnAwake() {
    }

} // end of class BaseItemScript
