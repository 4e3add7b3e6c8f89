/*
 * Steps a UISprite through the names frameName0 to frameName(len−1), advancing one frame every
 * m_delay + 1 physics steps while play is set. A looping animation wraps to 0; otherwise it stops
 * on the last frame, which isFrameOver reports.
 */
using UnityEngine;

[AddComponentMenu("MyGame/NGUI_FrameAnimation")]
public class NGUI_FrameAnimation : MonoBehaviour
{
	public int len;
	public bool isLoop;
	public int m_delay;
	private UISprite sprite;
	public string frameName;
	private int frame;
	private int delay;
	[HideInInspector]
	public bool play = true;

	private void Start()
	{
		this.sprite = base.GetComponent<UISprite>();
		this.play = true;
	}

	private void FixedUpdate()
	{
		if (!this.play)
		{
			return;
		}
		if (this.delay > 0)
		{
			this.delay--;
		}
		else
		{
			this.delay = this.m_delay;
			if (this.isLoop)
			{
				this.frame++;
				this.frame %= this.len;
			}
			else
			{
				if (this.frame < this.len - 1)
				{
					this.frame++;
				}
			}
			this.sprite.spriteName = this.frameName + this.frame;
		}
	}

	public bool isFrameOver() {
		return frame == len-1;
	}

	public void reset() {
		frame = 0;
	}

	private void Update()
	{
	}
}
