using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Icon of one owned unit on the formation screen. A tap takes its unit out of the deck, or puts
/// it into the first free deck slot, and saves the unit.
/// </summary>
public class CharaIcon : MonoBehaviour
{
	public Tbl_User_Unit unitData;
	public UISprite icon;
	public UISprite rank;
	public UILabel deckLabel;

	private Mst_Unit mstUnit;

	// unitData is set after the copy is made, so the icon is drawn on its first frame.
	void Start()
	{
		mstUnit = SaveData.instance.oRMAccessMst.GetUnit(unitData.unit_id, unitData.unit_level);
		icon.spriteName = "icon_" + mstUnit.imageId;
		rank.spriteName = "rank_" + mstUnit.rank;
		UpdateDeckLabel();
	}

	void OnClick()
	{
		if (unitData.isdeck > 0)
		{
			FormationManagera.instance.RemoveUnit(unitData.isdeck);
			unitData.isdeck = 0;
		}
		else
		{
			int deckNo = GetFreeDeckNo();
			// All five slots are taken.
			if (deckNo == 0)
			{
				return;
			}
			FormationManagera.instance.RegistrationUnit(deckNo, "icon_" + mstUnit.imageId, mstUnit.rank);
			unitData.isdeck = deckNo;
		}
		SaveData.instance.oRMAccess.UpdateDataUnit(unitData);
		UpdateDeckLabel();
	}

	/// <summary>
	/// The lowest deck slot (1 to 5) no saved unit holds, or 0.
	/// </summary>
	int GetFreeDeckNo()
	{
		List<Tbl_User_Unit> deck = SaveData.instance.oRMAccess.GetDeckUnit();
		for (int deckNo = 1; deckNo <= 5; deckNo++)
		{
			if (!deck.Exists(unit => unit.isdeck == deckNo))
			{
				return deckNo;
			}
		}
		return 0;
	}

	void UpdateDeckLabel()
	{
		deckLabel.text = unitData.isdeck > 0 ? unitData.isdeck.ToString() : string.Empty;
	}
}
