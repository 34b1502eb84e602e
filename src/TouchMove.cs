/*
 * Pans and pinch-zooms a view: one finger drags the move object, two fingers scale the scale
 * object, and the background's size sets the bounds. While any MessageWindow reports openFlag,
 * touches are ignored but CheckDisplay still runs, and prevMessageFlag makes the next touch
 * restart its drag from the current finger. CheckDisplay eases any scale above 1 back toward 1
 * once pinching stops, and clamps the position so the scaled background still covers the 480 by
 * 800 display.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour
{
	private const float MaxScale = 1f;

	private const float MaxPlusScale = 0.5f;

	private const float Ineritia = 0.2f;

	private const float DisplaySizeX = 480f;

	private const float DisplaySizeY = 800f;

	private bool pinchFlag;

	private Vector3 catchPos;

	private Vector3 touchPos;

	private float distance;

	private Vector3 pos;

	private Touch touch;

	private Touch touch2;

	public GameObject move;

	public GameObject scale;

	public GameObject background;

	private Vector3 defaultScale;

	private int pinchStopFrame;

	private MessageWindow[] messageWindowList;

	private bool prevMessageFlag;

	private float MinScale = 1f;

	private void Start()
	{
		defaultScale = background.transform.localScale;
		// MinScale is the larger ratio, so both axes stay covered, e.g. a 600 by 1600 background
		// gives 0.8 and 0.5, hence 0.8.
		float minScaleX = DisplaySizeX / defaultScale.x;
		float minScaleY = DisplaySizeY / defaultScale.y;
		if (minScaleX > minScaleY)
		{
			MinScale = minScaleX;
		}
		else
		{
			MinScale = minScaleY;
		}
		messageWindowList = Resources.FindObjectsOfTypeAll(typeof(MessageWindow)) as MessageWindow[];
	}

	private void Update()
	{
		if (messageWindowList != null)
		{
			for (int i = 0; i < messageWindowList.Length; i++)
			{
				if (messageWindowList[i] == null)
				{
					continue;
				}
				if (messageWindowList[i].openFlag)
				{
					prevMessageFlag = true;
					CheckDisplay();
					return;
				}
			}
		}
		UpdateCatch();
		CheckDisplay();
	}

	private void UpdateCatch()
	{
		touchPos = Vector3.zero;
		bool touched = false;
		float pinchDelta = 0f;
		if (Input.touchCount > 0)
		{
			touch = Input.GetTouch(0);
			touchPos = touch.position;
			touched = true;
			if (touch.phase == TouchPhase.Began)
			{
				catchPos = Vector3.zero;
				catchPos = touch.position;
			}
			// Re-anchoring here keeps finger movement made while a window was open from jumping
			// the view.
			if (prevMessageFlag)
			{
				prevMessageFlag = false;
				pinchStopFrame = 2;
				catchPos = Vector3.zero;
				catchPos = touch.position;
			}
			if (Input.touchCount > 1)
			{
				touch2 = Input.GetTouch(1);
				float touchDistance = Vector2.Distance(touchPos, touch2.position);
				if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Canceled || touch2.phase == TouchPhase.Ended || touch.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
				{
					// Any finger starting or lifting blocks pinch deltas for two frames, so a
					// changed finger pair does not cause a sudden zoom.
					pinchStopFrame = 2;
				}
				if (pinchStopFrame > 0)
				{
					pinchStopFrame--;
					pinchFlag = false;
				}
				if (!pinchFlag)
				{
					pinchDelta = 0f;
				}
				else
				{
					// Fingers moving apart make pinchDelta negative, which enlarges scale below.
					pinchDelta = distance - touchDistance;
				}
				distance = touchDistance;
				pinchFlag = true;
			}
			else
			{
				if (pinchFlag)
				{
					// When a pinch drops to one finger, the drag restarts from that finger instead
					// of its old anchor.
					catchPos = touchPos;
				}
				pinchFlag = false;
			}
		}
		if (touched)
		{
			if (pinchFlag)
			{
				if (pinchDelta != 0f)
				{
					// Each pixel of distance change scales by 0.0075, e.g. fingers moving 100
					// pixels apart add 0.75, clamped between MinScale and 1.5.
					scale.transform.localScale -= Vector3.one * pinchDelta * (75f / 10000f);
					if (scale.transform.localScale.x < MinScale)
					{
						scale.transform.localScale = MinScale * Vector3.one;
					}
					else if (scale.transform.localScale.x > 1.5f)
					{
						scale.transform.localScale = 1.5f * Vector3.one;
					}
				}
			}
			else
			{
				pos = touchPos - catchPos;
				// Dividing by the scale keeps panning speed matched to the finger at any zoom.
				move.transform.localPosition += pos / scale.transform.localScale.x;
				catchPos = touchPos;
			}
		}
		else
		{
			pinchFlag = false;
		}
	}

	private void CheckDisplay()
	{
		if (!pinchFlag && scale.transform.localScale.x > MaxScale)
		{
			// Removes 20% of the excess each frame, e.g. 1.5 drops to 1.4, and snaps to exactly 1
			// once the step is below 0.00001.
			float scaleStep = (scale.transform.localScale.x - MaxScale) * Ineritia;
			scale.transform.localScale = (scale.transform.localScale.x - scaleStep) * Vector3.one;
			if (1E-05f > scaleStep)
			{
				scale.transform.localScale = Vector3.one * MaxScale;
			}
		}
		pos = move.transform.localPosition;
		// Half the scaled background's overflow past the display, divided by the scale; a 960-wide
		// background at scale 1 allows x from -240 to 240.
		float limitX = (defaultScale.x * scale.transform.localScale.x - DisplaySizeX) * 0.5f / scale.transform.localScale.x;
		float limitY = (defaultScale.y * scale.transform.localScale.y - DisplaySizeY) * 0.5f / scale.transform.localScale.y;
		if (pos.x < 0f - limitX)
		{
			pos.x = 0f - limitX;
		}
		else if (pos.x > limitX)
		{
			pos.x = limitX;
		}
		if (pos.y < 0f - limitY)
		{
			pos.y = 0f - limitY;
		}
		else if (pos.y > limitY)
		{
			pos.y = limitY;
		}
		move.transform.localPosition = pos;
	}

	private void Test()
	{
		Debug.Log("タッチ！");
	}
}
