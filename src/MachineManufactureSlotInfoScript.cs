using UnityEngine;

/// <summary>
/// This class houses the data which the Machine Manufacture Slot Script will use to change the visual display of the
/// the prefab itself
/// </summary>
public class MachineManufactureSlotInfoScript 
{
	// Class member declaration
	public bool IsTimeLabelActive;
	public bool IsItemIconActive;
	public bool IsFastForwardButtonActive;
	
	public bool IsSlotOccupied;
	public bool IsManufacturing;
	public bool IsProductReady;
	
	/// <summary>
	/// ProductID and ProductSpriteInfo are not cleared by Initialize or PurchaseItem; they keep the
	/// last product until reassigned.
	/// </summary>
	public int ProductID;
	public SpriteItemDataScript ProductSpriteInfo;
	public TimeHelperScript ManufactureTime;
	
	/// <summary>
	/// Constructor Method for this class to instantiate important data members
	/// </summary>
	public MachineManufactureSlotInfoScript()
	{
		Initialize();
	}
	
	/// <summary>
	/// Initialize all data members
	/// </summary>
	public void Initialize()
	{
		// Display details regarding the item being manufactured
		IsTimeLabelActive = true;
		IsItemIconActive = false;
		IsFastForwardButtonActive = false;

		// Indicator variables as to the slot's current status
		IsSlotOccupied = false; // This informs other scripts whether this slot still has a product in it or not
		IsManufacturing = false; // This informs other scripts whether this slot is currently manufacturing
		IsProductReady = false; // An indicator that this product is ready to be transported to the players barn
		
		// Initialize replaces the timer object, so anything still holding the old ManufactureTime
		// no longer tracks this slot.
		ManufactureTime = new TimeHelperScript();
	}
	
	/// <summary>
	/// Starts manufacturing the product based of a time which is send in by the user
	/// </summary>
	public void StartManufacture(int manufactureTimeInSeconds)
	{
		IsTimeLabelActive = true;
		IsItemIconActive = true;
		IsFastForwardButtonActive = true;
		
		IsSlotOccupied = true;
		IsManufacturing = true;
		
		ManufactureTime.InitializeTimer(manufactureTimeInSeconds);
	}
	
	/// <summary>
	/// Update the manufacturing time
	/// </summary>
	public bool UpdateManufacture()
	{
		// While idle or once stopped, this always yields false.
		if (IsManufacturing)
			return ManufactureTime.UpdateTimer();
		
		return false;
	}
	
	/// <summary>
	/// Stop the manufacturing process and consider that the product is ready. This should be the case at the end
	/// of the timer
	/// </summary>
	public void StopManufacture()
	{
		// Used both at the natural end and on a fast-forward press; the timer is pushed to its end
		// first so either way leaves the same finished state.
		ManufactureTime.FastForwardTimer();
		IsManufacturing = false;
		IsFastForwardButtonActive = false;
		IsProductReady = true;
	}
	
	/// <summary>
	/// The player wants to purchase/take the item from the slot. In this case, the slot is now free and can accept another
	/// item and product. It will reset all data members extinguish the machine item state display and set it the slot to
	/// a default display
	/// </summary>
	public void PurchaseItem()
	{
		// IsManufacturing is already false after StopManufacture, and ManufactureTime stays as it
		// is until the next StartManufacture re-initializes it.
		IsSlotOccupied = false;
		IsTimeLabelActive = true;
		IsItemIconActive = false;
		IsFastForwardButtonActive = false;
		
		IsProductReady = false;
	}
}
