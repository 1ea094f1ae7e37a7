/*
 * Plays the splash animation. Update starts a bounce-in of the splash sprite's scale and rotation
 * and of the loading label; when called, the AnimFinished methods continue the sequence.
 * MoveToNextScene slides the label back and loads the game scene.
 */
using UnityEngine;
using System.Collections;

public class SplashSceneScript : MonoBehaviour
{
	public UISprite SplashSprite;
	public TweenScale SplashTweenScale;
	public TweenRotation SplashTweenRotation;
	public TweenPosition LoadingLabelTweenPosition;

	public bool ReplaySplashAnim = true;

	void Update()
	{
		// Setting ReplaySplashAnim to true replays the sequence on the next frame; clearing it
		// here makes the sequence start only once.
		if (ReplaySplashAnim)
		{
			LoadingLabelTweenPosition.ResetToBeginning();
			LoadingLabelTweenPosition.method = UITweener.Method.BounceIn;
			SplashTweenScale.method = UITweener.Method.BounceIn;
			SplashTweenRotation.method = UITweener.Method.BounceIn;
			SplashTweenScale.delay = 0.5f;
			SplashTweenRotation.delay = 0.5f;
			SplashTweenRotation.duration = 1.15f;
			SplashTweenScale.duration = 1.15f;
			LoadingLabelTweenPosition.PlayForward();
			SplashTweenScale.PlayForward();
			SplashTweenRotation.PlayForward();
			ReplaySplashAnim = false;
		}
	}

	public void SplashBounceInAnimFinished()
	{
		// Reverses the splash scale and rotation after a 2 second delay, as a quick 0.25 second
		// ease-out.
		SplashTweenScale.method = UITweener.Method.EaseOut;
		SplashTweenRotation.method = UITweener.Method.EaseOut;
		SplashTweenScale.delay = 2.0f;
		SplashTweenRotation.delay = 2.0f;
		SplashTweenRotation.duration = 0.25f;
		SplashTweenScale.duration = 0.25f;
		SplashTweenScale.PlayReverse();
		SplashTweenRotation.PlayReverse();
	}

	public void LoadingLabelAnimFinished()
	{
		// Started by name so that a StopCoroutine call with the same name can end it.
		StartCoroutine("MoveToNextScene");
	}

	public IEnumerator MoveToNextScene()
	{
		yield return new WaitForSeconds(1.0f);
		// After a 1 second pause the label reverses with BounceOut, then after 0.3 seconds more
		// the game scene loads.
		LoadingLabelTweenPosition.method = UITweener.Method.BounceOut;
		LoadingLabelTweenPosition.delay = 0;
		LoadingLabelTweenPosition.PlayReverse();
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("3_GameScene");
		StopCoroutine("MoveToNextScene");
	}
}
