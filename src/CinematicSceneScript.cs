/*
 * Plays a five-panel intro cutscene built from NGUI tweens, then loads "3_GameScene". Start shows
 * Scene_01 and starts PlayScene01. From then on, each OnFinishedSceneNNAnimation handler starts
 * the matching transition coroutine. The coroutine holds the panel, plays its exit tweens,
 * deactivates it, activates the next panel and calls that panel's Play method. Nothing in this
 * class calls the OnFinished handlers, so moving past a panel depends on an outside caller. Every
 * tween is fetched by child name through transform.Find, so the child names in each panel
 * hierarchy are part of the contract.
 */
using UnityEngine;
using System.Collections;

public class CinematicSceneScript : MonoBehaviour { 
	/// <summary>
	/// Root objects of the five panels, shown one at a time in this order.
	/// </summary>
	public GameObject Scene_01;
	public GameObject Scene_02;
	public GameObject Scene_03;
	public GameObject Scene_04;
	public GameObject Scene_05;

	// Use this for initialization
	void Start () {
		// Later panels are switched on only by the transitions, so they should start inactive or
		// they would show at once.
		Scene_01.SetActive(true);
		StartCoroutine(PlayScene01());
	}

	/// <summary>
	/// Hides all five panels and the skip button, then loads the game scene directly. It can run at
	/// any time, including while a transition coroutine is still waiting.
	/// </summary>
	void OnTapToSkipClicked(GameObject buttonObject)
	{
		Scene_01.SetActive(false);
		Scene_02.SetActive(false);
		Scene_03.SetActive(false);
		Scene_04.SetActive(false);
		Scene_05.SetActive(false);
		buttonObject.SetActive(false);
		Application.LoadLevel("3_GameScene");
	}

	/// <summary>
	/// Waits one second, then starts every Scene_01 tween at once. All four children play their
	/// colour tweens, and only items 2 and 3 also play position, scale and alpha.
	/// </summary>
	public IEnumerator PlayScene01()
	{
		yield return new WaitForSeconds(1.0f);
		
		// If a child is renamed, Find returns null and reading its gameObject throws before any
		// tween plays.
		TweenColor backgroundTweenColor = Scene_01.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_01.transform.Find("2_Item_01").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_01.transform.Find("3_Item_02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_01.transform.Find("4_Item_03").gameObject.GetComponent<TweenColor>();
		TweenPosition item02TweenPosition = Scene_01.transform.Find("3_Item_02").gameObject.GetComponent<TweenPosition>();
		TweenPosition item03TweenPosition = Scene_01.transform.Find("4_Item_03").gameObject.GetComponent<TweenPosition>();
		TweenScale item02TweenScale = Scene_01.transform.Find("3_Item_02").gameObject.GetComponent<TweenScale>();
		TweenScale item03TweenScale = Scene_01.transform.Find("4_Item_03").gameObject.GetComponent<TweenScale>();
		TweenAlpha item02TweenAlpha = Scene_01.transform.Find("3_Item_02").gameObject.GetComponent<TweenAlpha>();
		TweenAlpha item03TweenAlpha = Scene_01.transform.Find("4_Item_03").gameObject.GetComponent<TweenAlpha>();

		backgroundTweenColor.PlayForward();
		item01TweenColor.PlayForward();
		item02TweenColor.PlayForward();
		item03TweenColor.PlayForward();
		item02TweenPosition.PlayForward();
		item03TweenPosition.PlayForward();
		item02TweenScale.PlayForward();
		item03TweenScale.PlayForward();
		item02TweenAlpha.PlayForward();
		item03TweenAlpha.PlayForward();
		StopCoroutine("PlayScene01");
	}

	public void OnFinishedScene01Animation()
	{
		// The string form of StartCoroutine needs the exact method name, so renaming the coroutine
		// breaks this call silently.
		StartCoroutine("Scene01MoveToNextScene");
	}

	/// <summary>
	/// Holds the finished panel for two seconds, then reverses only the background and item 1
	/// colours. Items 2 and 3 keep their end state until the panel is hidden.
	/// </summary>
	public IEnumerator Scene01MoveToNextScene()
	{
		yield return new WaitForSeconds(2.0f);

		TweenColor backgroundTweenColor = Scene_01.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_01.transform.Find("2_Item_01").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_01.transform.Find("3_Item_02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_01.transform.Find("4_Item_03").gameObject.GetComponent<TweenColor>();

		backgroundTweenColor.PlayReverse();
		item01TweenColor.PlayReverse();
		// Gives the reversed tweens one second to play before Scene_01 is switched off.
		yield return new WaitForSeconds(1.0f);
		
		Scene_01.SetActive(false);
		Scene_02.SetActive(true);
		PlayScene02();
		StopCoroutine("Scene01MoveToNextScene");
	}

	/// <summary>
	/// Forces BounceIn on all three item scale tweens, overriding the easing set on the components,
	/// and plays them forward. No background tween starts on entry to this panel.
	/// </summary>
	public void PlayScene02()
	{
		TweenScale item01TweenScale = Scene_02.transform.Find("2_Item01").gameObject.GetComponent<TweenScale>();
		TweenScale item02TweenScale = Scene_02.transform.Find("3_Item02").gameObject.GetComponent<TweenScale>();
		TweenScale item03TweenScale = Scene_02.transform.Find("4_Item03").gameObject.GetComponent<TweenScale>();

		item01TweenScale.method = UITweener.Method.BounceIn;
		item02TweenScale.method = UITweener.Method.BounceIn;
		item03TweenScale.method = UITweener.Method.BounceIn;

		item01TweenScale.PlayForward();
		item02TweenScale.PlayForward();
		item03TweenScale.PlayForward();
	}

	public void OnFinishedScene02Animation()
	{
		StartCoroutine("Scene02MoveToNextScene");
	}

	/// <summary>
	/// Unlike the first transition, this one plays the colour tweens forward. The exit look
	/// therefore comes from each tween's to value rather than its from value.
	/// </summary>
	public IEnumerator Scene02MoveToNextScene()
	{
		yield return new WaitForSeconds(2.0f);
		
		TweenColor backgroundTweenColor = Scene_02.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_02.transform.Find("2_Item01").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_02.transform.Find("3_Item02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_02.transform.Find("4_Item03").gameObject.GetComponent<TweenColor>();
		
		backgroundTweenColor.PlayForward();
		item01TweenColor.PlayForward();
		item02TweenColor.PlayForward();
		item03TweenColor.PlayForward();
		
		yield return new WaitForSeconds(1.0f);
		
		Scene_02.SetActive(false);
		Scene_03.SetActive(true);
		PlayScene03();
		StopCoroutine("Scene02MoveToNextScene");
	}

	public void PlayScene03()
	{
		TweenColor backgroundTweenColor = Scene_03.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_03.transform.Find("2_Item01").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_03.transform.Find("3_Item02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_03.transform.Find("4_Item03").gameObject.GetComponent<TweenColor>();
		TweenColor item04TweenColor = Scene_03.transform.Find("5_Item04").gameObject.GetComponent<TweenColor>();
		// Item 4 stays hidden during this panel's entry and is only shown by the exit transition.
		item04TweenColor.gameObject.SetActive(false);
		
		backgroundTweenColor.PlayForward();
		item01TweenColor.PlayForward();
		item02TweenColor.PlayForward();
		item03TweenColor.PlayForward();

		TweenPosition item03TweenPosition = Scene_03.transform.Find("4_Item03").gameObject.GetComponent<TweenPosition>();
		// EaseIn is set for the entry move. Scene03MoveToNextScene later reuses this same tween
		// with different settings.
		item03TweenPosition.method = UITweener.Method.EaseIn;
		item03TweenPosition.PlayForward();
	}

	public void OnFinishedScene03Animation()
	{
		StartCoroutine("Scene03MoveToNextScene");
	}
	
	/// <summary>
	/// Timeline after the handler fires: at 1 s, item 3 starts its 4 s slide and item 4 appears. At
	/// 3 s, the colours reverse and item 4's colour plays forward. At 4 s, the panel is swapped,
	/// when the slide has run 3 of its 4 seconds.
	/// </summary>
	public IEnumerator Scene03MoveToNextScene()
	{
		yield return new WaitForSeconds(1.0f);

		// This reuses item 3's position tween. It slides item 3 from wherever it is now to x -2000
		// over 4 seconds, with the easing switched from EaseIn to EaseOut. ResetToBeginning is
		// needed so the new from value takes effect.
		TweenPosition item03TweenPosition = Scene_03.transform.Find("4_Item03").gameObject.GetComponent<TweenPosition>();
		item03TweenPosition.method = UITweener.Method.EaseOut;
		item03TweenPosition.from = item03TweenPosition.gameObject.transform.localPosition;
		item03TweenPosition.to = new Vector3(-2000, -192, 0);
		item03TweenPosition.duration = 4.0f;
		item03TweenPosition.ResetToBeginning();

		GameObject item04Object = Scene_03.transform.Find("5_Item04").gameObject;
		// Item 4 is switched on before the slide starts, so it is already visible while item 3
		// moves off.
		item04Object.SetActive(true);
		item03TweenPosition.PlayForward();

		yield return new WaitForSeconds(2.0f);

		TweenColor backgroundTweenColor = Scene_03.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_03.transform.Find("2_Item01").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_03.transform.Find("3_Item02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_03.transform.Find("4_Item03").gameObject.GetComponent<TweenColor>();
		TweenColor item04TweenColor = Scene_03.transform.Find("5_Item04").gameObject.GetComponent<TweenColor>();

		backgroundTweenColor.PlayReverse();
		item01TweenColor.PlayReverse();
		item02TweenColor.PlayReverse();
		item03TweenColor.PlayReverse();
		// Item 4's colour plays forward while the other four reverse, so it changes in the
		// opposite direction from the rest.
		item04TweenColor.PlayForward();
		
		yield return new WaitForSeconds(1.0f);
		
		Scene_03.SetActive(false);
		Scene_04.SetActive(true);
		PlayScene04();
		StopCoroutine("Scene03MoveToNextScene");
	}

	public void PlayScene04()
	{
		// Only the background and item 1 of Scene_04 are looked up anywhere in this class.
		TweenColor backgroundTweenColor = Scene_04.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_04.transform.Find("2_Item01").gameObject.GetComponent<TweenColor>();
		
		backgroundTweenColor.PlayForward();
		item01TweenColor.PlayForward();
	}

	public void OnFinishedScene04Animation()
	{
		StartCoroutine("Scene04MoveToNextScene");
	}
	
	/// <summary>
	/// Same shape as the first transition: a 2 s hold, reversed colours, a 1 s wait, then the swap
	/// to Scene_05.
	/// </summary>
	public IEnumerator Scene04MoveToNextScene()
	{
		yield return new WaitForSeconds(2.0f);
		
		TweenColor backgroundTweenColor = Scene_04.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_04.transform.Find("2_Item01").gameObject.GetComponent<TweenColor>();
		
		backgroundTweenColor.PlayReverse();
		item01TweenColor.PlayReverse();
		
		yield return new WaitForSeconds(1.0f);
		
		Scene_04.SetActive(false);
		Scene_05.SetActive(true);
		PlayScene05();
		StopCoroutine("Scene04MoveToNextScene");
	}
	
	/// <summary>
	/// Fetches nine colour tweens but starts only the background, item 1a and item 2. The remaining
	/// ones are started by Scene05MoveToNextScene.
	/// </summary>
	public void PlayScene05()
	{
		TweenColor backgroundTweenColor = Scene_05.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_05.transform.Find("2_Item01a").gameObject.GetComponent<TweenColor>();
		TweenColor item01SepTweenColor = Scene_05.transform.Find("2_Item01b").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_05.transform.Find("3_Item02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_05.transform.Find("4_Item03").gameObject.GetComponent<TweenColor>();
		TweenColor item04TweenColor = Scene_05.transform.Find("5_Item04").gameObject.GetComponent<TweenColor>();
		TweenColor item05TweenColor = Scene_05.transform.Find("6_Item05").gameObject.GetComponent<TweenColor>();
		TweenColor item06TweenColor = Scene_05.transform.Find("7_Item06a").gameObject.GetComponent<TweenColor>();
		TweenColor item06SepTweenColor = Scene_05.transform.Find("7_Item06b").gameObject.GetComponent<TweenColor>();
		
		backgroundTweenColor.PlayForward();
		item01TweenColor.PlayForward();
		item02TweenColor.PlayForward();
	}

	public void OnFinishedScene05Animation()
	{
		// Item 1b is switched on before the two-second hold, so it is visible before its colour
		// tween plays forward in the exit.
		GameObject item01SepObject = Scene_05.transform.Find("2_Item01b").gameObject;
		item01SepObject.SetActive(true);
		StartCoroutine("Scene05MoveToNextScene");
	}

	/// <summary>
	/// Ends the cutscene. After 2 s, the background, item 1a and item 2 reverse while item 1b and
	/// items 3 to 6b play forward. One second later the game scene loads. Unlike the skip path, no
	/// panel is deactivated first.
	/// </summary>
	public IEnumerator Scene05MoveToNextScene()
	{
		yield return new WaitForSeconds(2.0f);

		TweenColor backgroundTweenColor = Scene_05.transform.Find("1_Background").gameObject.GetComponent<TweenColor>();
		TweenColor item01TweenColor = Scene_05.transform.Find("2_Item01a").gameObject.GetComponent<TweenColor>();
		TweenColor item01SepTweenColor = Scene_05.transform.Find("2_Item01b").gameObject.GetComponent<TweenColor>();
		TweenColor item02TweenColor = Scene_05.transform.Find("3_Item02").gameObject.GetComponent<TweenColor>();
		TweenColor item03TweenColor = Scene_05.transform.Find("4_Item03").gameObject.GetComponent<TweenColor>();
		TweenColor item04TweenColor = Scene_05.transform.Find("5_Item04").gameObject.GetComponent<TweenColor>();
		TweenColor item05TweenColor = Scene_05.transform.Find("6_Item05").gameObject.GetComponent<TweenColor>();
		TweenColor item06TweenColor = Scene_05.transform.Find("7_Item06a").gameObject.GetComponent<TweenColor>();
		TweenColor item06SepTweenColor = Scene_05.transform.Find("7_Item06b").gameObject.GetComponent<TweenColor>();

		backgroundTweenColor.PlayReverse();
		item01TweenColor.PlayReverse();
		item02TweenColor.PlayReverse();
		item01SepTweenColor.PlayForward();
		item03TweenColor.PlayForward();
		item04TweenColor.PlayForward();
		item05TweenColor.PlayForward();
		item06TweenColor.PlayForward();
		item06SepTweenColor.PlayForward();
		
		yield return new WaitForSeconds(1.0f);

		Application.LoadLevel("3_GameScene");
	}
}
