/*
 * Runs one crop plot through empty, growing and ready. When anything other than a machine or tree
 * tile enters the trigger of an empty plot, the selected crop is planted if the player has the
 * coins, which builds the growth sprites and a countdown timer. OnUpdate then steps the sprite at
 * equal slices of the growth time and marks the crop ready when the timer ends. Clicking a ready
 * plot harvests it into the inventory, with icon tweens and a chance of a bonus item. Clicking a
 * growing plot shows the timer and brings in the shared diamond button, which can finish growth at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HarvestTileScript : BaseTileScript
{
	
	[HideInInspector]
	public HarvestTileState HarvestState = HarvestTileState.HTS_EMPTY;
	[HideInInspector]
	public int WorldHarvestFieldItemIndex = 0;
	public CropInventoryItemScript CurrentCropItem;
	public TimeHelperScript CropGrowthTimer;
	int CultivationTimeInterval = 0;
	/// <summary>
	/// Holds the last remainder computed in OnUpdate; zero marks a slice boundary.
	/// </summary>
	float GrowthTriggerInterval = 1.0f;
	public GameObject CropIcon;
	public GameObject ExperienceIcon;
	
	public GameObject UpgradeIcon;
	public GameObject CropGrowthStatusLabel;
	/// <summary>
	/// Edge latch for growth steps. The remainder stays zero on every frame of a whole second, so a
	/// non-zero remainder must re-arm the latch before the next step. It is cleared on planting.
	/// </summary>
	bool UpdateGrowthTriggerInterval = false;
	/// <summary>
	/// Seconds the diamond button stays in after a click on a growing plot.
	/// </summary>
	int DiamondButtonStayDelay = 5;
	
	
	private void OnEnable()
	{
		this.RegisterEvents();
	}
	private void OnDisable()
	{
		this.UnregisterEvents();
	}
	private void OnDestroy()
	{
		this.UnregisterEvents();
	}
	private void RegisterEvents()
	{
		
	}
	private void UnregisterEvents()
	{
		
	}
	public override void OnAwake()
	{
		// Lets drags that start on the plot pan the world scroll view.
		this.GetComponent<UIDragScrollView>().scrollView = GameAppManagerInstance.GameWorldScrollView;
		TileType = TileTypeIndex.TI_HARVEST;
	}
	public override void OnUpdate()
	{
		if(HarvestState == HarvestTileState.HTS_OCCUPIED)
		{
			// A false return from UpdateTimer ends growth: one last sprite step, then the ready
			// state with the larger 100x100 collider.
			if(!CropGrowthTimer.UpdateTimer())
			{
				TileStateIndex ++;
				UpgradeTileState(TileStateIndex);
				HarvestState = HarvestTileState.HTS_CROPREADY;	
				this.GetComponent<BoxCollider>().size = new Vector3(100,100,0);
				return;
			}
			// Remainder is zero at each equal slice of the growth time; e.g. 60 seconds over 4
			// states gives a step every 15 seconds. A growth time shorter than the state list
			// steps every second.
			GrowthTriggerInterval = CropGrowthTimer.CountDownSeconds % Mathf.Max(1, CropGrowthTimer.CountSeconds/this.TileStateList.Count);
			Debug.Log(CropGrowthTimer.TimeText+" , "+GrowthTriggerInterval);
			this.CropGrowthStatusLabel.GetComponent<UILabel>().text = CropGrowthTimer.TimeText;
			// Advances once per slice: the first zero after a non-zero remainder steps the sprite
			// and clears the latch, and later zeros in the same second do nothing.
			if(GrowthTriggerInterval == 0.0f && UpdateGrowthTriggerInterval)
			{
				Debug.Log(CropGrowthTimer.Seconds+" , "+(CropGrowthTimer.CountSeconds/this.TileStateList.Count));
				UpdateGrowthTriggerInterval = false;
				TileStateIndex ++;
				UpgradeTileState(TileStateIndex);
			}
			else if(GrowthTriggerInterval != 0.0f)
			{
				UpdateGrowthTriggerInterval = true;
			}
			
			
		}
	}
	public override void UpgradeTileState(int stateIdx = 0){
		// An index equal to Count logs as invalid and one above it returns silently. Otherwise the
		// state's sprite is shown at a fixed 100x100.
		if(stateIdx > TileStateList.Count)
		{
			return;
		}
		if(stateIdx < TileStateList.Count)
		{
			UISprite TileSprite = this.GetComponent<UISprite>();
			TileSprite.spriteName = TileStateList[stateIdx].StateSprite.SpriteName;
			TileSprite.SetDimensions(100,100);
		}
		else
		{
			Debug.Log("Invalid State Index");
			return;
		}
	}
	/// <summary>
	/// Only an empty plot plants. The crop and its cost come from the manager's
	/// CurrentSelectedCropItem, and ItemCost is converted to int for both the coin check and the
	/// deduction.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		
		if(HarvestState == HarvestTileState.HTS_EMPTY && col.gameObject.GetComponent<MachineTileScript>() == null && col.gameObject.GetComponent<TreeTileScript>() == null)
		{
			if(GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins >= System.Convert.ToInt32(GameAppManagerInstance.CurrentSelectedCropItem.CropInventoryItemData.ItemCost))
			{
				GameAppManagerInstance.GameSoundManager.PlantCropSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.PlantCropSound.clip);
				CurrentCropItem = GameAppManagerInstance.CurrentSelectedCropItem;
				// Each planting gets a new state list built from the crop's own states.
				TileStateList = new List<GameWorldItemStateScript>();
				for(int i=0;i< CurrentCropItem.CropInventoryItemData.ItemStateList.Count;i++)
				{
					TileStateList.Add(new GameWorldItemStateScript(CurrentCropItem.CropInventoryItemData.ItemStateList[i],GameWorldItemState.MS_ACTIVE,0));
				}
				CultivationTimeInterval = CurrentCropItem.CropInventoryItemData.CultivationTime;
				CropGrowthTimer = new TimeHelperScript(CultivationTimeInterval);
				CropGrowthTimer.InitializeTimer();
				// Starts at -1 so that the first growth step lands on state 0, while state 0's
				// sprite is set directly meanwhile.
				TileStateIndex = -1;
				this.GetComponent<UISprite>().spriteName = TileStateList[0].StateSprite.SpriteName;
				UpdateGrowthTriggerInterval = false;
				this.animation.Play();
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins-= System.Convert.ToInt32(CurrentCropItem.CropInventoryItemData.ItemCost);
				HarvestState = HarvestTileState.HTS_OCCUPIED;
			}
			else
			{
				CropGrowthStatusLabel.SetActive(true);
				CropGrowthStatusLabel.GetComponent<UILabel>().depth = 30;
				CropGrowthStatusLabel.GetComponent<UILabel>().text = "Not Enough Cash!";
				TweenPosition CropGrowthStatusTween = CropGrowthStatusLabel.GetComponent<TweenPosition>();
				TweenAlpha CropGrowthAlphaTween = CropGrowthStatusLabel.GetComponent<TweenAlpha>();
				CropGrowthStatusTween.ResetToBeginning();
				CropGrowthAlphaTween.ResetToBeginning();
				CropGrowthStatusTween.method = UITweener.Method.EaseIn;
				CropGrowthAlphaTween.method = UITweener.Method.EaseIn;
				CropGrowthStatusTween.PlayForward();
				CropGrowthAlphaTween.PlayForward();
			}
			// Stats refresh on both the planted and the refused path.
			GameAppManagerInstance.UpdateGameStats();
		}
	}
	private void HarvestCrop(GameObject tileObject)
	{
		if(GameAppManagerInstance.IsWorldDragging)
		{
			Debug.Log("World is in Drag/Pan State");
			return;
		}
		if(GameAppManagerInstance.IsMachineInDragMode)
		{
			return;
		}
		// Ready: the plot is reset to empty first. Then HarvestAmount is credited to the crop's
		// inventory entry and HarvestExperience to the player, and the crop icon tween starts,
		// which OnFinishedCropIconTween chains to the experience icon.
		if(HarvestState == HarvestTileState.HTS_CROPREADY)
		{
			GameAppManagerInstance.GameSoundManager.PlantHarvestSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.PlantHarvestSound.clip);
			this.GetComponent<UISprite>().spriteName = "tile_akker_empty_1";
			HarvestState = HarvestTileState.HTS_EMPTY;
			this.TileStateIndex = 0;
			// Back to the 90x60 collider used when empty, from the 100x100 one used while ready.
			this.GetComponent<BoxCollider>().size = new Vector3(90,60,0);
			UISprite HarvestIcon = CropIcon.GetComponent<UISprite>();
			HarvestIcon.spriteName = CurrentCropItem.CropInventoryItemData.ItemIcon.SpriteName;
			HarvestIcon.SetDimensions(CurrentCropItem.CropInventoryItemData.ItemIcon.SpriteWidth,CurrentCropItem.CropInventoryItemData.ItemIcon.SpriteHeight);
			CropIcon.SetActive(true);
			ExperienceIcon.SetActive(true);	
			GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[CurrentCropItem.CropInventoryItemData.PlayerInventoryItemReferenceIndex].ItemAmount+= CurrentCropItem.CropInventoryItemData.HarvestAmount;
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Experience+=CurrentCropItem.CropInventoryItemData.HarvestExperience;
			GameAppManagerInstance.UpdateGameStats();
			            
			CropIcon.GetComponent<UISprite>().depth = 40;
			UILabel CropAmountLabel = CropIcon.transform.Find("Label").gameObject.GetComponent<UILabel>();
			CropAmountLabel.depth = 41;
			CropAmountLabel.text = CurrentCropItem.CropInventoryItemData.HarvestAmount.ToString();
			
			ExperienceIcon.GetComponent<UISprite>().depth = 39;
			UILabel ExperienceAmountLabel = ExperienceIcon.transform.Find("Label").gameObject.GetComponent<UILabel>();
			ExperienceAmountLabel.depth = 41;
			ExperienceAmountLabel.text = CurrentCropItem.CropInventoryItemData.HarvestExperience.ToString();
			
			TweenPosition CropIconPosition = CropIcon.GetComponent<TweenPosition>();
			TweenAlpha CropIconAlpha =  CropIcon.GetComponent<TweenAlpha>();
			CropIconAlpha.ResetToBeginning();
			TweenAlpha ExperienceIconAlpha = ExperienceIcon.GetComponent<TweenAlpha>();
			TweenPosition ExperienceIconPosition = ExperienceIcon.GetComponent<TweenPosition>();
			ExperienceIconAlpha.ResetToBeginning();
			ExperienceIconPosition.ResetToBeginning();
			CropIconPosition.method = UITweener.Method.EaseIn;
			CropIconPosition.ResetToBeginning();
			CropIconPosition.PlayForward();
			
			
			// Bonus item: the 20th harvest draws a target from 21 to 29, since int Random.Range
			// excludes the top. The harvest that hits the target grants one of inventory items 21
			// to 24, and the count resets; for example, a draw of 25 pays out on the 25th harvest.
			GameAppManagerInstance.HarvestCount++;
			if(GameAppManagerInstance.HarvestCount == 20)
			{
				GameAppManagerInstance.HarvestRandomPick = Random.Range(21,30);
			}
			if(GameAppManagerInstance.HarvestCount == GameAppManagerInstance.HarvestRandomPick)
			{
				UpgradeIcon.SetActive(true);
				UISprite UpgradeIconSprite = UpgradeIcon.GetComponent<UISprite>();
				int UpgradeItemIndex = Random.Range(21,25);
				UpgradeIconSprite.spriteName = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[UpgradeItemIndex].ItemIcon.SpriteName;
				UpgradeIconSprite.depth = 42;
				UILabel UpgradeIconLabel = UpgradeIcon.transform.Find("Label").gameObject.GetComponent<UILabel>();
			    UpgradeIconLabel.depth = 43;
				UpgradeIconLabel.text = "+1";
				GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[UpgradeItemIndex].ItemAmount ++;
				TweenPosition UpgradePosition = UpgradeIcon.GetComponent<TweenPosition>();
				TweenAlpha UpgradeIconAlpha =  UpgradeIcon.GetComponent<TweenAlpha>();
				UpgradeIconAlpha.ResetToBeginning();
				UpgradePosition.method = UITweener.Method.EaseIn;
				UpgradePosition.ResetToBeginning();
				UpgradePosition.PlayForward();
				UpgradeIconAlpha.PlayForward();
				GameAppManagerInstance.GameSoundManager.UpgradeItemsSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.UpgradeItemsSound.clip);
				// With the pick at -1, the count, which only climbs from 0, cannot match it before
				// the next draw at 20.
				GameAppManagerInstance.HarvestCount = 0;
				GameAppManagerInstance.HarvestRandomPick = -1;
			}
				
			
			
			
		}
		else if(HarvestState == HarvestTileState.HTS_OCCUPIED)
		{
			// Growing: the status label, which OnUpdate keeps filled with the time left, replays,
			// and the shared diamond button is aimed at this plot.
			CropGrowthStatusLabel.SetActive(true);
			CropGrowthStatusLabel.GetComponent<UILabel>().depth = 30;
			TweenPosition CropGrowthStatusTween = CropGrowthStatusLabel.GetComponent<TweenPosition>();
			TweenAlpha CropGrowthAlphaTween = CropGrowthStatusLabel.GetComponent<TweenAlpha>();
			CropGrowthStatusTween.ResetToBeginning();
			CropGrowthAlphaTween.ResetToBeginning();
			CropGrowthStatusTween.method = UITweener.Method.EaseIn;
			CropGrowthAlphaTween.method = UITweener.Method.EaseIn;
			CropGrowthStatusTween.PlayForward();
			CropGrowthAlphaTween.PlayForward();
			// Stopping the pending hide first restarts the stay delay, so each click keeps the
			// button in for another five seconds.
			this.StopCoroutine("DiamondButtonReturnBackDelay");
			GameAppManagerInstance.DiamondSpeedUpButton.GetComponent<UIButtonMessage>().target = this.gameObject;
			GameAppManagerInstance.DiamondSpeedUpButton.GetComponent<TweenPosition>().PlayForward();
			
			this.StartCoroutine("DiamondButtonReturnBackDelay");
		}
		else if(HarvestState == HarvestTileState.HTS_EMPTY)
		{
			GameAppManagerInstance.ToggleCropInventoryTab = true;
		}
		
	}
	private IEnumerator DiamondButtonReturnBackDelay()
	{
		// Slides the diamond button back out after the stay delay; the button's target is left
		// pointing at this plot.
		yield return new WaitForSeconds(this.DiamondButtonStayDelay);
		GameAppManagerInstance.DiamondSpeedUpButton.GetComponent<TweenPosition>().PlayReverse();
		this.StopCoroutine("DiamondButtonReturnBackDelay");
	}
	private void OnDiamondSpeedUpClicked(GameObject buttonObject)
	{
		// The shared button can outlast the growth; only a growing crop is sped up.
		if(this.HarvestState != HarvestTileState.HTS_OCCUPIED)
		{
			return;
		}
		// A speed-up costs as many diamonds as the player's level, for example 3 at level 3. It
		// stops the timer and jumps straight to the last state sprite with the crop ready, so
		// OnUpdate's growth steps no longer run for this planting.
		if(GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds >= GameAppManagerInstance.GamePlayerManager.PlayerStats.Level)
		{
			GameAppManagerInstance.GameSoundManager.DiamondSpeedupSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.DiamondSpeedupSound.clip);
			this.CropGrowthTimer.StopTimer();
			CropGrowthStatusLabel.GetComponent<UILabel>().text = string.Empty;
			this.UpgradeTileState(this.TileStateList.Count - 1);
			this.HarvestState = HarvestTileState.HTS_CROPREADY;
			this.GetComponent<BoxCollider>().size = new Vector3(100,100,0);
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds-=GameAppManagerInstance.GamePlayerManager.PlayerStats.Level;
			GameAppManagerInstance.UpdateGameStats();
		}
		else
		{
			// Otherwise only a message popup appears, and nothing is deducted.
			GameObject MessageBoxPopupInstance = NGUITools.AddChild(GameAppManagerInstance.PopupBase ,GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_MESSAGE));
			MessageBoxPopupInstance.GetComponent<MessageBoxPopupScript>().MessageTitleLabel.text = "ooopppsss";
			MessageBoxPopupInstance.GetComponent<MessageBoxPopupScript>().MessageContent.text = " Not enough diamonds to speed up crop growth ";
		}
		
	}
	/// <summary>
	/// The crop icon's move has finished, so the experience icon now moves.
	/// </summary>
	public void OnFinishedCropIconTween()
	{
		TweenPosition ExperiencePosition = ExperienceIcon.GetComponent<TweenPosition>();
		ExperiencePosition.ResetToBeginning();
		ExperiencePosition.method = UITweener.Method.EaseIn;
		ExperiencePosition.PlayForward();
	}
	/// <summary>
	/// Ends the harvest reward by playing both icons' alpha tweens together from their beginnings.
	/// </summary>
	public void OnFinishedExperienceIconTween()
	{
		TweenAlpha CropIconAlpha = CropIcon.GetComponent<TweenAlpha>();
		TweenAlpha ExperienceIconAlpha = ExperienceIcon.GetComponent<TweenAlpha>();
		CropIconAlpha.ResetToBeginning();
		ExperienceIconAlpha.ResetToBeginning();
		CropIconAlpha.method = UITweener.Method.EaseIn;
		ExperienceIconAlpha.method = UITweener.Method.EaseIn;
		CropIconAlpha.PlayForward();
		ExperienceIconAlpha.PlayForward();
	}
}
