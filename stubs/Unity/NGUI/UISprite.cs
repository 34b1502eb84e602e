// Stand-in for NGUI's UISprite: the sprite name and fill amount as state.
using System;

public class UISprite : UIWidget
{
	float mFill = 1f;

	public string spriteName { get; set; }

	/// <summary>Clamped to 0..1 like NGUI.</summary>
	public float fillAmount { get { return mFill; } set { mFill = Math.Clamp(value, 0f, 1f); } }
}
