/*
 * Builds and sequences a row of three stars, and InitStar must run before Update can reveal
 * anything. InitStar clones three stars, three new-star copies and three frame sprites from hidden
 * templates, then marks which index is last and which are newly earned and starts their tweens.
 * Update then reveals the earned stars one at a time, playing a sound for each, and shows the
 * frame once its own timer passes. StartNewStarTween is called separately to show the newly earned
 * copies and play a sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarManager : MonoBehaviour
{
	public StarBase starBase;

	public StarBase newStarBase;

	public GameObject starFrame;

	public UISprite starFrameBase;

	[HideInInspector]
	public int starTotal;

	[HideInInspector]
	public int prevStarTotal;

	public bool newStarFlag;

	private List<StarBase> starList = new List<StarBase>();

	private List<UISprite> starFrameList = new List<UISprite>();

	private List<StarBase> newStarList = new List<StarBase>();

	private Vector3 pos;

	/// <summary>
	/// Interval in seconds between star reveals, also used as the frame's delay; InitStar sets it
	/// to 1.
	/// </summary>
	private float starDiray;

	private float starTimer;

	private float wakuTimer;

	private int starCount;

	private void Start()
	{
	}

	private void Update()
	{
		UpdateStar();
	}

	public void InitStar(int starTotal, int prevStarTotal)
	{
		this.starTotal = starTotal;
		this.prevStarTotal = prevStarTotal;
		starTimer = 0f;
		starCount = 0;
		starDiray = 1f;
		starBase.gameObject.SetActive(false);
		starFrame.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			starList.Add(Object.Instantiate(starBase) as StarBase);
			pos = starBase.transform.localPosition;
			// Mirrors the template's x around the parent origin: i = 0 keeps x, i = 1 gives 0, i =
			// 2 gives -x.
			pos.x *= 1 - i;
			starList[i].transform.parent = starBase.transform.parent;
			starList[i].transform.localScale = starBase.transform.localScale;
			starList[i].transform.localRotation = starBase.transform.localRotation;
			starList[i].transform.localPosition = pos;
			starList[i].name = "Star_" + (i + 1);
			newStarList.Add(Object.Instantiate(newStarBase) as StarBase);
			newStarList[i].transform.parent = newStarBase.transform.parent;
			newStarList[i].transform.localScale = newStarBase.transform.localScale;
			newStarList[i].transform.localRotation = newStarBase.transform.localRotation;
			newStarList[i].transform.localPosition = pos;
			newStarList[i].name = "NewStar_" + (i + 1);
			starFrameList.Add(Object.Instantiate(starFrameBase) as UISprite);
			starFrameList[i].transform.parent = starFrameBase.transform.parent;
			starFrameList[i].transform.localScale = starFrameBase.transform.localScale;
			starFrameList[i].transform.localRotation = starFrameBase.transform.localRotation;
			starFrameList[i].transform.localPosition = pos;
			starFrameList[i].name = "StarFrame_" + (i + 1);
		}
		SetStarParticle();
	}

	private void SetStarParticle()
	{
		for (int i = 0; i < starList.Count; i++)
		{
			// The star at index starTotal - 1 is the last one, so only it forwards the completion
			// callback.
			if (i == starTotal - 1)
			{
				starList[i].last = true;
			}
			starList[i].SetParticle();
		}
		for (int j = 0; j < newStarList.Count; j++)
		{
			if (j == starTotal - 1)
			{
				newStarList[j].last = true;
			}
			// A star counts as new when it is earned now but was not before, e.g. starTotal 3 and
			// prevStarTotal 1 mark indexes 1 and 2, tinting them cyan.
			if (j < starTotal && j + 1 > prevStarTotal)
			{
				newStarList[j].newStar = true;
				newStarList[j].star.color = Color.cyan;
				newStarFlag = true;
			}
			newStarList[j].SetNewStartParticle();
		}
		SetStarWakuTween();
	}

	public void StartNewStarTween()
	{
		for (int i = 0; i < newStarList.Count; i++)
		{
			if (newStarList[i].newStar)
			{
				newStarList[i].gameObject.SetActive(true);
			}
		}
		MainManager.instance.PlaySound(MainManager.SoundType.GetExp);
	}

	private void SetStarWakuTween()
	{
		iTween.ScaleTo(starFrame, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
	}

	private void UpdateStar()
	{
		// Reveals the next star each time the timer passes the interval, e.g. with starTotal 2 the
		// first appears after just over a second and the second after just over another.
		if (starCount < starTotal)
		{
			starTimer += Time.deltaTime;
			if (starTimer > starDiray)
			{
				// Activating the star object is what shows it, since the clones are copied from an
				// inactive template.
				starList[starCount].gameObject.SetActive(true);
				MainManager.instance.PlaySound(MainManager.SoundType.Star);
				starCount++;
				starTimer = 0f;
			}
		}
		// The frame is shown once its timer passes the same interval, independently of the star
		// count.
		if (!starFrame.activeSelf)
		{
			wakuTimer += Time.deltaTime;
			if (wakuTimer > starDiray)
			{
				starFrame.SetActive(true);
			}
		}
	}
}
