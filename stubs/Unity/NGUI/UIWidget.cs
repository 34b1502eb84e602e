// Stand-in for NGUI's UIWidget: keeps colour, alpha and size; no drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	/// <summary>The alpha of color.</summary>
	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }

	/// <summary>No sprite atlas here, so the size stays as it is.</summary>
	public void MakePixelPerfect() { }

	/// <summary>Sizes the BoxCollider on this object to the widget, centred.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		box.center = new Vector3(0f, 0f, box.center.z);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}
