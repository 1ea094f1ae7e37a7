using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only gets the base class's Awake and exit handling.
/// </summary>
public class LeaderBoardPopupScript : BasePopupScript {

} // end of class LeaderBoardPopupScript
