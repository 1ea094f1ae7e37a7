/*
 * Runs a wheel-of-fortune popup. EasyTouch drag events set the wheel rigidbody's angular velocity.
 * Once the wheel has been released and has stopped, OnUpdate maps its z angle to a 30-degree
 * sector and awards that sector's item. An award adds 10 to the matching inventory entry, bounces
 * in the icon, switches the wheel to its dark sprite and raises the next spin's diamond price by
 * 2. Two flags keep the order: IsWheelRotated is set at drag end, and PerformWheelStopAction lets
 * the award run once per spin.
 */
using UnityEngine;

public class WheelOfFortunePopupScript : BasePopupScript {
	public GameObject WheelObject;
	public GameObject WheelGlow;
	public GameObject ItemIcon;
	public UILabel DiamondsRequiredLabel;

	private Transform WheelObjectTransform;
	/// <summary>
	/// Multiplier from drag angle to angular velocity; OnAwake replaces this default with 256.
	/// </summary>
	private float WheelSpeed = 64.0f;
	/// <summary>
	/// True while the current stop is still unrewarded. It is set on wake and on a paid spin, and
	/// cleared after the award.
	/// </summary>
	private bool PerformWheelStopAction;
	/// <summary>
	/// Set only at drag end and cleared on a paid spin, so a wheel that was never released is not
	/// scored.
	/// </summary>
	private bool IsWheelRotated;

	/// <summary>
	/// Only raised here, by 2 after each award, so the starting price is 0 unless another class
	/// sets it.
	/// </summary>
	[HideInInspector]
	public int DiamondsRequiredForWheel;

	void OnSpinAgainClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		// The spin is charged here, before the wheel is dragged. The price is only deducted when
		// the balance covers it; otherwise the in-app popup is opened instead.
		if (GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds >= DiamondsRequiredForWheel)
		{
			// Re-arms the award, hides the last result, restores the bright wheel sprite,
			// re-enables dragging through the collider and stops any leftover spin.
			PerformWheelStopAction = true;
			WheelGlow.SetActive(false);
			ItemIcon.SetActive(false);
			WheelObject.GetComponent<UISprite>().spriteName = "Wheel";
			IsWheelRotated = false;
			WheelObject.GetComponent<BoxCollider>().enabled = true;
			WheelObject.rigidbody.angularVelocity = Vector3.zero;
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds -= DiamondsRequiredForWheel;
			if (GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds < 0)
			{
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds = 0;
			}
			GameAppManagerInstance.UpdateGameStats();
		}
		else
		{
			NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_INAPP));
		}
	}

	/// <summary>
	/// OnUpdate calls this every frame while the stopped wheel rests in a rewarding sector. The
	/// first call grants the award and clears PerformWheelStopAction. Later calls only turn the
	/// glow.
	/// </summary>
	public void OnWheelStopAction(string iconSpriteName)
	{
		// The glow turns on every call while it is shown.
		GameObject turningGlow = WheelGlow.activeSelf ? WheelGlow : null;
		if (PerformWheelStopAction)
		{
			WheelGlow.SetActive(true);
			ItemIcon.SetActive(true);
			TweenScale iconTweenScale = ItemIcon.GetComponent<TweenScale>();
			UISprite iconSprite = ItemIcon.GetComponent<UISprite>();
			iconSprite.spriteName = iconSpriteName;
			turningGlow = WheelGlow;
			WheelObject.GetComponent<UISprite>().spriteName = "WheelBlack";

			for (int i = 0; i < GameAppManagerInstance.GamePlayerManager.PlayerInventoryList.Count; i++)
			{
				// Credits the first entry whose icon sprite name matches. If none matches, nothing
				// is added, but the price still rises.
				if (GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[i].ItemIcon.SpriteName == iconSpriteName)
				{
					GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[i].ItemAmount += 10;
					break;
				}
			}

			// Example: a price of 10 becomes 12, and the label shows 12.
			DiamondsRequiredForWheel += 2;
			DiamondsRequiredLabel.text = DiamondsRequiredForWheel.ToString();

			iconTweenScale.duration = 1.0f;
			iconTweenScale.method = UITweener.Method.BounceIn;
			iconTweenScale.ResetToBeginning();
			iconTweenScale.PlayForward();
			PerformWheelStopAction = false;
		}
		if (turningGlow != null)
		{
			// Scaling by deltaTime gives 10 degrees per second at any frame rate.
			turningGlow.transform.Rotate(0f, 0f, 10.0f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Caches the transform and resets the spin state. With WheelSpeed at 256, a drag angle of 0.5
	/// gives a z angular velocity of 128.
	/// </summary>
	public override void OnAwake ()
	{
		WheelObjectTransform = WheelObject.transform;
		WheelObject.GetComponent<BoxCollider>().enabled = true;
		PerformWheelStopAction = true;
		IsWheelRotated = false;
		WheelSpeed = 256.0f;
	}
	
	public override void OnUpdate ()
	{
		// Scores only when the z angular velocity is exactly zero and a release has happened.
		if (WheelObject.rigidbody.angularVelocity.z == 0.0f && IsWheelRotated)
		{
			// localEulerAngles.z lies in [0, 360). Angles 0–15, 165–195 and 345–360 award nothing.
			// Gold appears in three sectors.
			if (WheelObjectTransform.localEulerAngles.z >= -15.0f && WheelObjectTransform.localEulerAngles.z < 15.0f)
			{
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 15.0f && WheelObjectTransform.localEulerAngles.z < 45.0f)
			{
				OnWheelStopAction("icon_gold");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 45.0f && WheelObjectTransform.localEulerAngles.z < 75.0f)
			{
				OnWheelStopAction("icon_upgradeitem_plank");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 75.0f && WheelObjectTransform.localEulerAngles.z < 105.0f)
			{
				OnWheelStopAction("icon_cake");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 105.0f && WheelObjectTransform.localEulerAngles.z < 135.0f)
			{
				OnWheelStopAction("icon_gold");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 135.0f && WheelObjectTransform.localEulerAngles.z < 165.0f)
			{
				OnWheelStopAction("icon_upgradeitem_nail");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 165.0f && WheelObjectTransform.localEulerAngles.z < 195.0f)
			{
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 195.0f && WheelObjectTransform.localEulerAngles.z < 225.0f)
			{
				OnWheelStopAction("icon_grain");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 225.0f && WheelObjectTransform.localEulerAngles.z < 255.0f)
			{
				OnWheelStopAction("icon_upgradeitem_bolt");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 255.0f && WheelObjectTransform.localEulerAngles.z < 285.0f)
			{
				OnWheelStopAction("icon_gold");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 285.0f && WheelObjectTransform.localEulerAngles.z < 315.0f)
			{
				OnWheelStopAction("icon_shroom");
			}
			
			else if (WheelObjectTransform.localEulerAngles.z >= 315.0f && WheelObjectTransform.localEulerAngles.z < 345.0f)
			{
				OnWheelStopAction("icon_diamonds");
			}
		}
	}

	void OnEnable ()
	{
		// Drag handlers are registered on each enable. This also sets the shared drag-mode flag,
		// which ExitPopup clears.
		RegisterEvents();
		GameAppManagerInstance.IsMachineInDragMode = true;
	}
	
	void OnDisable ()
	{
		// Unregistering here and in OnDestroy is harmless, since removing a handler that is not
		// subscribed has no effect.
		UnregisterEvents();
	}
	
	void OnDestroy ()
	{
		UnregisterEvents();
	}

	void RegisterEvents()
	{
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_Drag += OnDragUpdate;
		EasyTouch.On_DragEnd += On_DragEnd;
	}
	
	void UnregisterEvents()
	{
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= OnDragUpdate;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}

	public override void ExitPopup ()
	{
		GameAppManagerInstance.IsMachineInDragMode = false;
	}
	
	private void On_DragStart(Gesture gesture)
	{
		// All three drag handlers ignore drags on other objects and set the z velocity to drag
		// angle times WheelSpeed.
		if (gesture.pickObject == WheelObject)
		{
			WheelObject.rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, gesture.GetSwipeOrDragAngle() * WheelSpeed);
		}
	}

	private void OnDragUpdate(Gesture gesture)
	{
		if (gesture.pickObject == WheelObject)
		{
			WheelObject.rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, gesture.GetSwipeOrDragAngle() * WheelSpeed);
			Debug.Log(WheelObject.rigidbody.angularVelocity.z);
		}
	}
	
	private void On_DragEnd(Gesture gesture)
	{
		if (gesture.pickObject == WheelObject)
		{
			WheelObject.rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, gesture.GetSwipeOrDragAngle() * WheelSpeed);
			IsWheelRotated = true;
			// Disabling the collider stops raycast picking, so the wheel cannot be dragged again
			// until a paid spin re-enables it.
			WheelObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
