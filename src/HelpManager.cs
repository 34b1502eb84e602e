using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Help pages of the stage map: a window that shows one page at a time.
/// </summary>
public class HelpManager : MessageWindow
{
	public List<GameObject> pages = new List<GameObject>();

	private int page;

	public override void Open()
	{
		base.Open();
		ShowPage(0);
	}

	void NextPage()
	{
		ShowPage((page + 1) % pages.Count);
	}

	void PrevPage()
	{
		ShowPage((page + pages.Count - 1) % pages.Count);
	}

	void ShowPage(int index)
	{
		page = index;
		for (int i = 0; i < pages.Count; i++)
		{
			pages[i].SetActive(i == page);
		}
	}
}
