/*
 * Runs one customer at a time at the counter. A random customer and offer are picked, the tile's
 * position tween walks the customer in, and a click opens a popup that shows the offer. OnUpdate
 * polls the popup's ReturnBack, SellItem and PleaseWait flags. A sale pays coins and experience,
 * takes the items from the player's inventory and plays the reward icons, and both a sale and a
 * refusal flip Direction and play the tween in reverse. When OnFinishedCustomerToggleAnim runs
 * with Direction at -1, the next customer is picked and walks in four seconds later, with
 * Direction, CustomerOnCounter and the chosen indices as the shared state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CustomerTileScript : BaseTileScript
{
	/// <summary>
	/// 1 while walking in or standing at the counter, -1 while walking out. It is also written to
	/// the x scale, so the sprite mirrors when the customer turns.
	/// </summary>
	float Direction = 1.0f;
	public GameObject PopupParent;
	public GameObject PopupPrefab;
	public GameObject EndPoint;
	public GameObject CoinIcon;
	public GameObject ExperienceIcon;
	/// <summary>
	/// Grows by 0.15 on each OnUpdate during the walk, and its integer part is the sprite index.
	/// </summary>
	float StateIncrementDelay = 0.0f;
	/// <summary>
	/// Set on arrival and cleared when the popup is answered with a return or a sale; while it is
	/// set, the walk cycle is paused.
	/// </summary>
	bool CustomerOnCounter = false;
	[HideInInspector]
	public  int CurrentCustomerIndex;
	[HideInInspector]
	public int CurrentCustomerOfferIndex;
	[HideInInspector]
	public int PlayerInventoryItemIndex = 0;
	GameObject CustomerPopup = null;
	CustomerPopupScript CustomerPopupScriptInstance = null;
	public override void OnAwake()
	{
		PrepareNextCustomer();
		
	}
	public override void OnUpdate()
	{
		if(CustomerPopupScriptInstance!=null)
		{
			if(CustomerPopupScriptInstance.ReturnBack)
			{
				CustomerPopupScriptInstance.ReturnBack = false;
				this.CustomerOnCounter = false;
				CustomerPopupScriptInstance = null;
				Destroy(CustomerPopup);
				// Only a customer who faces in is turned around; the reverse tween walks them out,
				// and OnFinishedCustomerToggleAnim brings in the next one.
				if(Direction == 1.0f)
				{
					Direction = -1.0f;
					transform.localScale = new Vector3(Direction,1.0f,1.0f);
					this.GetComponent<TweenPosition>().PlayReverse();
				}
				
			}
			else if(CustomerPopupScriptInstance.SellItem)
			{
				CustomerPopupScriptInstance.SellItem = false;
				this.CustomerOnCounter = false;
				CustomerPopupScriptInstance = null;
				Destroy(CustomerPopup);
				// Reward sequence: the coin icon moves, then OnFinishedCoinIconTween moves the
				// experience icon, then OnFinishedExperienceIconTween fades both.
				CoinIcon.SetActive(true);
				ExperienceIcon.SetActive(true);
				
				CoinIcon.GetComponent<UISprite>().depth = 40;
				UILabel CoinAmountLabel = CoinIcon.transform.Find("Label").gameObject.GetComponent<UILabel>();
				CoinAmountLabel.depth = 41;
				CoinAmountLabel.text = GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].Price.ToString();
				
				ExperienceIcon.GetComponent<UISprite>().depth = 39;
				UILabel ExperienceAmountLabel = ExperienceIcon.transform.Find("Label").gameObject.GetComponent<UILabel>();
				ExperienceAmountLabel.depth = 41;
				ExperienceAmountLabel.text = GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].Experience.ToString();
				
				TweenPosition CoinIconPosition = CoinIcon.GetComponent<TweenPosition>();
				TweenAlpha CoinIconAlpha =  CoinIcon.GetComponent<TweenAlpha>();
				CoinIconAlpha.ResetToBeginning();
				TweenAlpha ExperienceIconAlpha = ExperienceIcon.GetComponent<TweenAlpha>();
				TweenPosition ExperienceIconPosition = ExperienceIcon.GetComponent<TweenPosition>();
				ExperienceIconAlpha.ResetToBeginning();
				ExperienceIconPosition.ResetToBeginning();
				
				CoinIconPosition.method = UITweener.Method.EaseIn;
				CoinIconPosition.ResetToBeginning();
				CoinIconPosition.PlayForward();
				CoinIcon.transform.parent = EndPoint.transform;
				ExperienceIcon.transform.parent = EndPoint.transform;
				if(Direction == 1.0f)
				{
					Direction = -1.0f;
					transform.localScale = new Vector3(Direction,1.0f,1.0f);
					this.GetComponent<TweenPosition>().PlayReverse();
				}
				
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins+=GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].Price;
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Experience+=GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].Experience;
				
				// Removes the offer's full amount and then clamps at zero, so holding 3 against an
				// offer of 5 leaves 0, not -2.
				GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[this.PlayerInventoryItemIndex].ItemAmount-= GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].ItemAmount;
				if(GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[this.PlayerInventoryItemIndex].ItemAmount<0)
				{
					GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[this.PlayerInventoryItemIndex].ItemAmount = 0;
				}
				GameAppManagerInstance.UpdateGameStats();
			}
			else if(CustomerPopupScriptInstance.PleaseWait)
			{
				// Only the popup is removed; the customer stays on the counter with the walk still
				// paused.
				CustomerPopupScriptInstance.PleaseWait = false;
				Destroy(CustomerPopup);
			}
		}
		// Walk cycle while away from the counter, paced by frames, not time. Starting at delay 0,
		// each frame adds 0.15 and the index first becomes 1 once the delay passes 1.0, so each
		// sprite holds for about seven frames. With four sprites, the index reaches 4 and wraps to
		// 0 with the delay reset.
		if(this.TileStateIndex < this.TileStateList.Count && !this.CustomerOnCounter)
		{
			this.GetComponent<UISprite>().spriteName = this.TileStateList[this.TileStateIndex].StateSprite.SpriteName;
			this.StateIncrementDelay += 0.15f;
			this.TileStateIndex =(int)this.StateIncrementDelay;
			if(this.TileStateIndex >= this.TileStateList.Count)
			{
				this.StateIncrementDelay = 0.0f;
				this.TileStateIndex = 0;
			}
		}
	}
	/// <summary>
	/// Opens the offer popup for the current customer and offer and hands it this tile's object.
	/// Stats and inventory stay untouched until the sale branch of OnUpdate.
	/// </summary>
	private void OnCustomerClicked(GameObject buttonObject)
	{
		CustomerPopup = NGUITools.AddChild(PopupParent,PopupPrefab);
		CustomerPopupScriptInstance = CustomerPopup.GetComponent<CustomerPopupScript>();
		CustomerPopupScriptInstance.GetRespectiveObject(this.gameObject);
		CustomerPopupScriptInstance.CustomerSprite.spriteName = GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerPopupSprite.SpriteName;
		CustomerPopupScriptInstance.CustomerSprite.SetDimensions(GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerPopupSprite.SpriteWidth,GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerPopupSprite.SpriteHeight);
		CustomerPopupScriptInstance.CustomerName.text = GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerName;
		CustomerPopupScriptInstance.CustomerMessage.text = "I want to buy "+GameAppManagerInstance.GameInventoryManager.CustomerOffersList[CurrentCustomerOfferIndex].ItemName;
		CustomerPopupScriptInstance.CustomerDemand.text = GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].ItemAmount+" for      "+GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].Price;
		this.PlayerInventoryItemIndex = GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].PlayerInventoryItemReferenceIndex;
		CustomerPopupScriptInstance.PlayerStats.text ="You have : "+GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[this.PlayerInventoryItemIndex].ItemAmount;
		CustomerPopupScriptInstance.ItemIcon.spriteName = GameAppManagerInstance.GameInventoryManager.CustomerOffersList[this.CurrentCustomerOfferIndex].ItemIcon;
		if(GameAppManagerInstance.IsCropInventoryTabOpen)
		{
			GameAppManagerInstance.ToggleCropInventoryTab = true;
		}
		if(GameAppManagerInstance.IsMachineInventoryTabOpen)
		{
			GameAppManagerInstance.ToggleMachineInventoryTab = true;
		}
	}
	private void PrepareNextCustomer()
	{
		// Int Random.Range excludes its upper bound, so each pick lies in 0..Count-1. An empty
		// list yields 0, and the indexing below then throws.
		this.CurrentCustomerIndex = Random.Range(0,GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList.Count);
		this.CurrentCustomerOfferIndex = Random.Range(0,GameAppManagerInstance.GameInventoryManager.CustomerOffersList.Count);
		// First call builds the sprite states; later calls overwrite them in place. A customer with
		// another sprite count gets the list built anew, with the walk starting at its first sprite.
		if(this.TileStateList.Count != GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerSpriteList.Count)
		{
			this.TileStateList.Clear();
			this.StateIncrementDelay = 0.0f;
			this.TileStateIndex = 0;
		}
		if(this.TileStateList.Count == 0)
		{
			for(int i = 0 ; i < GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerSpriteList.Count ;i++)
			{
				this.TileStateList.Add(new GameWorldItemStateScript(GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerSpriteList[i],GameWorldItemState.MS_ACTIVE,0));	
			}
		}
		else
		{
			// Reached only when the list length already equals the new sprite count, so each slot
			// is overwritten in place. TileStateIndex and StateIncrementDelay are kept, so the
			// walk continues from the same frame with the new customer's sprites.
			for(int i = 0 ; i < GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerSpriteList.Count ;i++)
			{
				this.TileStateList[i].StateSprite = GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerSpriteList[i];
				this.TileStateList[i].StateType = GameWorldItemState.MS_ACTIVE;
			}
		}
	}
	/// <summary>
	/// Direction tells which way the tween just ran. At 1 the customer has arrived and shows the
	/// idle sprite; at -1 they have left, the next customer is picked while off the counter, and
	/// NextCustomer starts.
	/// </summary>
	public void OnFinishedCustomerToggleAnim()
	{
		if(Direction == 1.0f)
		{
			
			this.CustomerOnCounter = true;
			this.GetComponent<UISprite>().spriteName = GameAppManagerInstance.GameInventoryManager.CustomerInventoryItemList[this.CurrentCustomerIndex].CustomerIdleSprite.SpriteName;
		}
		else if(Direction == -1.0f)
		{
			PrepareNextCustomer();
			this.StartCoroutine("NextCustomer");
		}
		
	}
	/// <summary>
	/// After four seconds, Direction goes back to 1 and the tween plays forward to walk the next
	/// customer in. The check skips this if Direction was already turned.
	/// </summary>
	private IEnumerator NextCustomer()
	{
		yield return new WaitForSeconds(4.0f);
		if(Direction == -1.0f)
		{
			Direction = 1.0f;
			transform.localScale = new Vector3(Direction,1.0f,1.0f);
			this.GetComponent<TweenPosition>().PlayForward();
		}
		this.StopCoroutine("NextCustomer");
	}
	public void OnFinishedCoinIconTween()
	{
		TweenPosition ExperiencePosition = ExperienceIcon.GetComponent<TweenPosition>();
		ExperiencePosition.ResetToBeginning();
		ExperiencePosition.method = UITweener.Method.EaseIn;
		ExperiencePosition.PlayForward();
	}
	/// <summary>
	/// Both alpha tweens restart from their beginnings, so every sale replays the fade from the
	/// start.
	/// </summary>
	public void OnFinishedExperienceIconTween()
	{
		TweenAlpha CoinIconAlpha = CoinIcon.GetComponent<TweenAlpha>();
		TweenAlpha ExperienceIconAlpha = ExperienceIcon.GetComponent<TweenAlpha>();
		CoinIconAlpha.ResetToBeginning();
		ExperienceIconAlpha.ResetToBeginning();
		CoinIconAlpha.method = UITweener.Method.EaseIn;
		ExperienceIconAlpha.method = UITweener.Method.EaseIn;
		CoinIconAlpha.PlayForward();
		ExperienceIconAlpha.PlayForward();
	}
}
