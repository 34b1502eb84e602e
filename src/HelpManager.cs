using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Help pages of the stage map: its window shows one page at a time.
/// </summary>
public class HelpManager : MonoBehaviour
{
	public MessageWindow window;
	public List<GameObject> pages = new List<GameObject>();

	private int page;

	void Open()
	{
		window.Open();
		ShowPage(0);
	}

	void Close()
	{
		window.Close();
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
