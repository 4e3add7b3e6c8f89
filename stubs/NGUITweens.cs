// Stand-in for NGUI's UITweener, TweenPosition and TweenScale (outside code, not in this project): they move their target over the frames.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;

	float mFactor;
	float mDirection = 1f;
	float mDelayLeft;
	bool mStarted;

	void Update()
	{
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0f) { mDelayLeft -= Time.deltaTime; if (mDelayLeft > 0f) return; }
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (int)mFactor;
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Clamp01(2f - mFactor); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = Mathf.Clamp01(-mFactor); mDirection = -mDirection; }
		}
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)) enabled = false;
	}

	// Back to the start of the current direction; the delay applies again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection > 0f ? 0f : 1f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }
}
