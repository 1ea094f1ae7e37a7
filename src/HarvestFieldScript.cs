/*
 * Drives one field tile through its purchase states, which live in the shared world item list at
 * GameWorldItemIndex rather than on the tile. A click acts on that state: a locked field shows its
 * description, an unlocked one opens the purchase popup, and a purchased one becomes active.
 * UpgradeTileState maps the state to a sprite. On reaching active, it hides the tile and calls
 * Initialize, which fills it with nine harvest plots.
 */
using UnityEngine;
/// <summary>
/// Field tile that goes from locked to unlocked to purchased to active; when active it hides
/// itself and lays out a 3x3 grid of plots.
/// </summary>
public class HarvestFieldScript : BaseTileScript
{
	public GameObject HarvestTilePrefab;
	[HideInInspector]
	public int GameWorldItemIndex;
	[HideInInspector]
	public int HarvestFieldInventoryIndex;
	public GameObject ExclamationMark;
	public GameObject DescriptionLabel;
	WorldHelperScript WorldHelper;
	public  void Initialize()
	{
		// Plots are laid out row by row. Depth starts at 20 and drops by one per plot, so the nine
		// plots get depths 20 down to 12 and the first one draws on top.
		WorldHelper = new WorldHelperScript();
		int SortOrder = 20;
		for(int j=0;j<3;j++)
		{
			for(int i=0;i<3;i++)
			{
				GameObject HarvestTileInstance = NGUITools.AddChild(this.gameObject,HarvestTilePrefab);
				UISprite HarvestTileSprite = HarvestTileInstance.GetComponent<UISprite>();
				HarvestTileSprite.depth = SortOrder;
				SortOrder-=1;
				HarvestTileInstance.GetComponent<UIDragScrollView>().scrollView = GameAppManagerInstance.GameWorldScrollView;
				// Grid steps are half a plot's size in cartesian space, using integer division,
				// before the isometric conversion; for example, a 100x60 plot at i=1, j=2 starts
				// from (50, 60).
				Vector2 IsometricPosition = WorldHelper.CartesianToIsometricCoordinates(new Vector2((i*(HarvestTileSprite.width/2)),(j*(HarvestTileSprite.height/2))));
				HarvestTileInstance.transform.localPosition = new Vector3(IsometricPosition.x,IsometricPosition.y,0);
			}
		}
	}
	private void OnHarvestFieldClicked(GameObject buttonObject)
	{
		if(GameAppManagerInstance.IsWorldDragging)
		{
			Debug.Log("World is in Drag/Pan State");
			return;
		}
		// Locked: the description label replays from the start of both tweens, mirrored by the
		// item's CurrentDirection just as UpgradeTileState mirrors the tile.
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_LOCKED)
		{
			DescriptionLabel.GetComponent<UILabel>().text = GameAppManagerInstance.GameInventoryManager.HarvestFieldInventoryItemList[this.HarvestFieldInventoryIndex].DescriptionText;
			DescriptionLabel.transform.localScale = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentDirection,1,1);
			DescriptionLabel.gameObject.SetActive(true);
			DescriptionLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			DescriptionLabel.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			DescriptionLabel.gameObject.GetComponent<TweenPosition>().PlayForward();
			DescriptionLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();
			return;
		}
		else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_UNLOCKED)
		{
			// The purchase popup is passed this field.
			GameObject PurchasePopupInstance = NGUITools.AddChild(GameAppManagerInstance.PopupBase ,GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_PURCHASE));
			PurchasePopupInstance.GetComponent<BasePopupScript>().GetRespectiveObject(this.gameObject);
			PurchasePopupInstance.GetComponent<PurchasePopupScript>().Initialize();
		}
		else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_PURCHASED)
		{
			// The state is set to active before the call, so UpgradeTileState takes its active
			// branch whatever index is passed, and the plots get built.
			GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType = GameWorldItemState.MS_ACTIVE;
			this.UpgradeTileState(0);
		}
		else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE)
		{
			this.GetComponent<BoxCollider>().enabled = false;
			this.GetComponent<UIButtonMessage>().enabled = false;
			return;
		}
	}
	/// <summary>
	/// CurrentStateIndex stores the argument as passed. For arguments below 3, the index actually
	/// shown comes from the state type, so an unlocked field called with 0 shows sprite 1 and the
	/// exclamation mark. Arguments of 3 or more skip the state check and index the list directly.
	/// </summary>
	public override void UpgradeTileState(int stateIdx = 0){
		// Falls back to the GameAppManagerScript singleton when this tile has no manager reference
		// yet.
		if(GameAppManagerInstance == null)
		{
			Debug.Log("GameAppManagerInstance is null");
			this.GameAppManagerInstance = GameAppManagerScript.Instance;
		}
		this.GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.CurrentStateIndex = stateIdx;
		if(stateIdx < 3)
		{
			if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_LOCKED)
			{
				this.TileStateIndex = stateIdx = 0;
				transform.localScale = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentDirection,1,1);
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_UNLOCKED)
			{
				this.TileStateIndex = stateIdx = 1;
				this.ExclamationMark.SetActive(true);
				transform.localScale = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentDirection,1,1);
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_PURCHASED)
			{
				this.TileStateIndex = stateIdx = 2;
				this.ExclamationMark.SetActive(false);
				transform.localScale = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentDirection,1,1);
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE)
			{
				this.TileStateIndex = stateIdx = 3;
				this.ExclamationMark.SetActive(false);
				transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				// The field's own sprite, collider and button are switched off so that only the
				// plots show and take input. Returning here skips the sprite lookup below.
				this.GetComponent<UISprite>().enabled = false;
				this.GetComponent<BoxCollider>().enabled = false;
				this.GetComponent<UIButtonMessage>().enabled = false;
				this.Initialize();
				return;
			}
		}
		Debug.Log(stateIdx+" tile state list : "+TileStateList.Count);
		// An index equal to Count logs as invalid and one above it returns silently. A valid index
		// gets the state's atlas and sprite, sized 20 less than the stored width and height.
		if(stateIdx > TileStateList.Count)
		{
			return;
		}
		if(stateIdx < TileStateList.Count)
		{
			UISprite TileSprite = this.GetComponent<UISprite>();
			TileSprite.atlas = GameAppManagerInstance.GetAtlas(TileStateList[stateIdx].StateSprite.SpriteAtlasIndex);
			TileSprite.spriteName = TileStateList[stateIdx].StateSprite.SpriteName;
			TileSprite.SetDimensions(TileStateList[stateIdx].StateSprite.SpriteWidth-20,TileStateList[stateIdx].StateSprite.SpriteHeight-20);
		}
		else
		{
			Debug.Log("Invalid State Index");
			return;
		}
	}
	
}
