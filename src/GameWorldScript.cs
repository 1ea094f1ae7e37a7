/*
 * Runs the scrollable game world. Awake loads world data through the shared manager, gives it the
 * camera and scroll view, spawns the machine tiles and then asks the manager to set up harvest
 * fields. EasyTouch pinch events change CurrentZoomValue within MinZoomValue and MaxZoomValue.
 * Each Update applies that zoom as the world's scale, resizes the scroll panel's clip region to
 * match, and makes WorldBase follow the scroll view. A one-finger drag on the world collider
 * closes any open shop tab through the manager's toggle flags.
 */
using UnityEngine;

public class GameWorldScript : MonoBehaviour 
{
	public delegate void UnregisterWorldItemMovementHandler();
	public static event UnregisterWorldItemMovementHandler UnregisterWorldItemMovementEvent;

	//References
	protected 				GameAppManagerScript 			GameAppManagerInstance;
	
	public 					Camera 							GameWorldCamera;
	public 					GameObject						GameWorldBase;
	public 					GameObject						WorldBase;
	public 					UIScrollView 					WorldScrollView;
	public 					UIPanel		 					WorldScrollViewPanel;
	public 					GameObject						WorldScrollViewCollider;
	public 					UIPanel		 					GameWorldPanel;
	public 					UIRoot		 					GameWorldRoot;
	public 					UISprite						GrassLayer;
	public 					BoxCollider						WorldScrollViewBoxCollider;
	public 					UISprite						WorldOutline;
	
	//Public Variables 
	public 					float						CurrentZoomValue				= 1.0f;
	/// <summary>
	/// Unscaled world size; multiplied by the zoom to give the scrollable extent.
	/// </summary>
	public 					float						WorldScrollWidth				= 2900;
	public 					float						WorldScrollHeight				= 2900;
	public 					float						MinZoomValue					= 0.7f;
	public 					float						MaxZoomValue					= 2.0f;
	
	//Private Variables
	private 				Vector3						DeltaPosition					= Vector3.zero;
	private					float						WorldLimitWidth;
	private					float						WorldLimitHeight;
	private					bool						Pinching						= false;
	
	public					GameObject					MachineTilePrefab;
	public					GameObject					TouchPointPrefab;
	public					GameObject					MachineLayer;
	public					GameObject					PopupBase;
	
	void Awake()
	{
		GameAppManagerInstance = GameAppManagerScript.Instance;
		// Loaded first because SetupMachines reads GameWorldItemList.
		GameAppManagerInstance.GameWorldManager.LoadInstallGameWorldData();

		Debug.Log(GameWorldPanel.width + " , " + GameWorldPanel.height);
		
		GameAppManagerInstance.IsWorldDragging = true;
		// Seeded from the camera's orthographic size; from the first Update on, ControlWorldZoom
		// replaces it with the clamped zoom.
		GameAppManagerInstance.CurrentZoomValue = GameWorldCamera.orthographicSize;
		GameAppManagerInstance.GameWorldScrollView = WorldScrollView;
		GameAppManagerInstance.GameWorldCameraRef = GameWorldCamera;

		SetupMachines();
		GameAppManagerInstance.SetupHarvestFields();
	}
		
	void Update()
	{
		// WorldBase copies the scroll view's position every frame, so the world moves with the
		// scroll.
		WorldBase.transform.localPosition = WorldScrollView.transform.localPosition;
		ControlWorldZoom();

		GameAppManagerInstance.IsWorldDragging = WorldScrollView.isDragging;
	}
	
	void OnEnable()
	{
		// Unsubscribing on both disable and destroy does no harm, because removing a handler that
		// is not subscribed leaves a C# event unchanged.
		RegisterEvents();
	}
	
	void OnDisable()
	{
		UnregisterEvents();
	}
	
	void OnDestroy()
	{
		UnregisterEvents();
	}
	
	void RegisterEvents()
	{
		EasyTouch.On_TouchStart2Fingers += OnTouchStartEvent2Fingers;
		EasyTouch.On_PinchIn 			+= OnPinchIn;
		EasyTouch.On_PinchOut 			+= OnPinchOut;
		EasyTouch.On_PinchEnd 			+= OnPinchEnd;
		EasyTouch.On_Cancel2Fingers		+= OnTouchCancelEvent2Fingers;
		
		EasyTouch.On_TouchStart			+= OnTouchStart1Finger;
		EasyTouch.On_TouchDown			+= OnTouchUpdate1Finger;
		EasyTouch.On_TouchUp			+= OnTouchEnd1Finger;
	}
	
	void UnregisterEvents()
	{
		EasyTouch.On_TouchStart2Fingers -= OnTouchStartEvent2Fingers;
		EasyTouch.On_PinchIn 			-= OnPinchIn;
		EasyTouch.On_PinchOut 			-= OnPinchOut;
		EasyTouch.On_PinchEnd 			-= OnPinchEnd;
		EasyTouch.On_Cancel2Fingers		-= OnTouchCancelEvent2Fingers;

		EasyTouch.On_TouchStart			-= OnTouchStart1Finger;
		EasyTouch.On_TouchDown			-= OnTouchUpdate1Finger;
		EasyTouch.On_TouchUp			-= OnTouchEnd1Finger;
	}
	
	private void OnTouchStart1Finger(Gesture gesture)
	{
	}
	
	private void OnTouchUpdate1Finger(Gesture gesture)
	{
		// Reacts only while the touch is on the world collider and the scroll view is dragging;
		// flags are raised only for open tabs, so the HUD's toggle closes them and never opens a
		// closed one.
		if (gesture.pickObject == WorldScrollViewCollider && WorldScrollView.isDragging)
		{
			Debug.Log("On 1 Finger Touch Start");
			if (GameAppManagerInstance.IsCropInventoryTabOpen) {
				GameAppManagerInstance.ToggleCropInventoryTab = true;
			}
			
			if (GameAppManagerInstance.IsMachineInventoryTabOpen) {
				GameAppManagerInstance.ToggleMachineInventoryTab = true;
			}
		}
	}
	
	private void OnTouchEnd1Finger(Gesture gesture)
	{

	}
	
	//Detect Touches with 2 Fingers Event
	private void OnTouchStartEvent2Fingers(Gesture gesture)
	{
		// Pinch detection is switched on when a two-finger touch starts.
		EasyTouch.SetEnablePinch(true);

		Debug.Log("Touch Detected");
	}
	
	//Pinch In Including Gesture Param
	private void OnPinchIn(Gesture gesture)
	{
		Debug.Log("Pinch In");
		
		//Max and Min Pinch Zoom In Limits
		if (CurrentZoomValue > MinZoomValue)
		{
			// Pinching in lowers the zoom by deltaPinch × frame time × 0.2; with deltaPinch 20 at
			// 60 fps that is about 0.067 per frame, and the result is then clamped to the limits.
			CurrentZoomValue -= gesture.deltaPinch * Time.deltaTime * 0.2f;
			
			//Max and Min Pinch Zoom In Limits
			if (CurrentZoomValue >= MaxZoomValue)
			{
				CurrentZoomValue = MaxZoomValue;
			}
			
			if (CurrentZoomValue <= MinZoomValue)
			{
				CurrentZoomValue = MinZoomValue;
			}
		}
	}
	
	//Pinch Out Including Gesture Param
	private void OnPinchOut(Gesture gesture)
	{
		Debug.Log("Pinch Out");
		
		//Max and Min Pinch Zoom In Limits
		if (CurrentZoomValue < MaxZoomValue)
		{
			// Pinching out raises the zoom by the same formula and clamps it in the same way.
			CurrentZoomValue += gesture.deltaPinch * Time.deltaTime * 0.2f;
			
			//Max and Min Pinch Zoom In Limits
			if (CurrentZoomValue >= MaxZoomValue)
			{
				CurrentZoomValue = MaxZoomValue;
			}
			
			if (CurrentZoomValue <= MinZoomValue)
			{
				CurrentZoomValue = MinZoomValue;
			}
		}
	}
	
	//Pinch End Including Gesture Param
	private void OnPinchEnd(Gesture gesture)
	{
		Debug.Log("Pinch End");
	}
	
	//Touch Cancel Event Param  
	private void OnTouchCancelEvent2Fingers(Gesture gesture)
	{
		Debug.Log("Cancel Touch");
	}
	
	//Control World Zoom and Bound World
	public void ControlWorldZoom()
	{
		//Setting Default Clamp Value
		float controlZoomValue = Mathf.Clamp(CurrentZoomValue, MinZoomValue, MaxZoomValue);
		
		WorldBase.transform.localScale = new Vector3(controlZoomValue, controlZoomValue, 1);

		//Setting World Limits According to Zoom Value and Panel Size
		float limitWidth = WorldScrollWidth * controlZoomValue - GameWorldPanel.width;
		// Clip size is the scaled world minus the visible panel: with a 960 by 640 panel, zoom 1
		// gives 1940 by 2260 and zoom 0.7 gives 1070 by 1390.
		float limitHeight = WorldScrollHeight * controlZoomValue - GameWorldPanel.height;

		// Only the clip size changes; the clip centre keeps its current x and y.
		WorldScrollViewPanel.baseClipRegion = new Vector4(WorldScrollViewPanel.baseClipRegion.x,
		                                WorldScrollViewPanel.baseClipRegion.y,
		                                limitWidth,
		                                limitHeight);

		// Gives the manager the clamped zoom, which the HUD uses to size dragged crop icons.
		GameAppManagerInstance.CurrentZoomValue = controlZoomValue;
	}

	private void SetupMachines()
	{
		// Always creates seven tiles, so GameWorldItemList must hold at least seven entries or the
		// indexing throws.
		for (int idx = 0; idx < 7; idx++)
		{
			GameObject machineRef = NGUITools.AddChild(MachineLayer, MachineTilePrefab);
			
			MachineTileScript machineScriptRef = machineRef.GetComponent<MachineTileScript>();
			machineScriptRef.GameWorldItemIndex = GameAppManagerInstance.GameWorldManager.GameWorldItemList[idx].ItemIndex;
			machineScriptRef.MachineInventoryItemIndex = GameAppManagerInstance.GameWorldManager.GameWorldItemList[idx].InventoryItemIndex;
			// These fields are set before Initialize so it can use them.
			machineScriptRef.WorldCamera = GameWorldCamera;
			machineScriptRef.PopupMenuParent = PopupBase;

			// Dragging a machine tile pans the world scroll view.
			machineRef.GetComponent<UIDragScrollView>().scrollView = WorldScrollView;
			
			machineScriptRef.Initialize();
			
			GameAppManagerInstance.MachineTilesList.Add(machineRef);
		}
	}
}
