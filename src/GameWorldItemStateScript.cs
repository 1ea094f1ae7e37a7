/*
 * Holds a world item's state as a sprite, a GameWorldItemState type and a current state index,
 * which defaults to 0 in the full constructor.
 */
using UnityEngine;

public class GameWorldItemStateScript {
    public SpriteItemDataScript StateSprite;
    public GameWorldItemState StateType;
    public int CurrentStateIndex;

    // default constructor for JSON
    public GameWorldItemStateScript() {
    }

    // constructor
    public GameWorldItemStateScript(SpriteItemDataScript stateSprite, GameWorldItemState stateType, int currentStateIndex = 0) {
        StateSprite = stateSprite;
        StateType = stateType;
        CurrentStateIndex = currentStateIndex;
    }
} // end of class GameWorldItemStateScript
