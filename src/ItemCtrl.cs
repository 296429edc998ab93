/*
 * Runs three endless one-second HOTween loops from Start: the inside part turns 360 degrees about
 * Y, the outline turns the other way, and the whole object bobs 5 units up and back with sine
 * easing. StarEndAnimate replaces these with 0.3-second spins and a one-second shrink to zero
 * scale, and the GameObject is destroyed when the shrink completes.
 */
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

public class ItemCtrl : MonoBehaviour
{
	public bool isover = false;

	public Transform outline;
	public Transform inside;

	void Start()
	{
		// Each loop turns a relative full circle and then restarts, so it ends where it began and
		// the spin looks continuous.
		HOTween.To(inside, 1f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(360f), true).Delay(0).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
		HOTween.To(transform, 1f, new TweenParms().Prop("position", new PlugVector3Y(5f, true), true).Delay(0).UpdateType(UpdateType.Update).Loops(-1, LoopType.YoyoInverse).Ease(EaseType.EaseInOutSine));
		HOTween.To(outline, 1f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(-360f, true)).Delay(0).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
	}

	public void StarEndAnimate()
	{isover= true;
		// Killing the old tweens first keeps them from fighting the new tweens on the same
		// properties.
		HOTween.Kill(outline);
		HOTween.Kill(inside);
		HOTween.Kill(transform);

		HOTween.To(inside, 0.3f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(360f), true).Delay(0).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
		HOTween.To(outline, 0.3f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(-360f, true)).Delay(0).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));

		// Loops(1) plays the shrink once, and OnComplete hands its end to Dispose.
		HOTween.To(transform, 1f, new TweenParms().Prop("localScale", new PlugVector3(new Vector3(0,0 ,0))).Delay(0).UpdateType(UpdateType.Update).Loops(1, LoopType.Restart).Ease(EaseType.EaseOutExpo)
			.OnComplete(Dispose));

	}

	void Dispose()
	{
		Destroy(gameObject);
	}
}
