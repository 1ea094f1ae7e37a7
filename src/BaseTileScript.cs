/*
 * Base behaviour for tiles: Awake caches the shared GameAppManagerScript instance and then calls
 * OnAwake, while Update, OnEnable, OnDisable and OnDestroy forward to virtual hooks that
 * subclasses override. UpgradeTileState changes the tile's UISprite to the sprite name and size
 * stored for one entry of TileStateList.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseTileScript : MonoBehaviour 
{
	//References
	protected 				GameAppManagerScript 			GameAppManagerInstance;

	//Public Variables
	[HideInInspector]		public int						TileStateIndex 				= 0;
	public 					TileTypeIndex					TileType;
	public					List<GameWorldItemStateScript>	TileStateList				= new List<GameWorldItemStateScript>();

	//Public Functions
	public virtual void 	UpgradeTileState(int stateIdx = 0)
	{
		// An index past the end returns without a message, but an index equal to Count logs one
		// instead; with three states, 3 logs and 4 does nothing.
		if (stateIdx > TileStateList.Count)
		{
			return;
		}
		
		if (stateIdx < TileStateList.Count)
		{
			UISprite currentSpriteRef			= GetComponent<UISprite>();
			currentSpriteRef.spriteName 		= TileStateList[stateIdx].StateSprite.SpriteName;
			currentSpriteRef.SetDimensions(TileStateList[stateIdx].StateSprite.SpriteWidth, TileStateList[stateIdx].StateSprite.SpriteHeight);
		}
		else 
		{
			Debug.Log("Invalid State Index");
		}
	}

	public virtual void OnAwake() {}
	public virtual void OnUpdate() {}

	public virtual void RegisterEvents() {}
	public virtual void UnregisterEvents() {}

	//Mono Functions

	void Awake()
	{
		GameAppManagerInstance = GameAppManagerScript.Instance;
		
		OnAwake();
	}
	
	void Update()
	{
		OnUpdate();
	}
	
	void OnEnable()
	{
		RegisterEvents();
	}
	
	void OnDisable()
	{
		UnregisterEvents();
	}
	
	void OnDestroy()
	{
		// Runs on destroy as well as on disable, so an override may be called twice in a row and
		// must tolerate a repeated unregister.
		UnregisterEvents();
	}
}
