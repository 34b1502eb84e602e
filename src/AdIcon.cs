using UnityEngine;
using System;
using Cross;
using Cross.Android.Ad;

/// <summary>
/// Ad icon.
/// </summary>
public class AdIcon : MonoBehaviour
{
	/// <summary>
	/// The target.
	/// </summary>
	[SerializeField]
	private GameObject target = null;
	
	/// <summary>
	/// The type of the ad.
	/// </summary>
	[SerializeField]
	private AdType adType;
	
	/// <summary>
	/// The ad.
	/// </summary>
	private InterstitialManager.Ad ad;
	
	/// <summary>
	/// The status.
	/// </summary>
	private AdTable.Status status = null;
	
	void Start()
	{
		// The icon stays hidden until Judge reports an ad number above zero.
		if (this.target != null && this.target.activeSelf) {
			this.target.SetActive(false);
		}
		this.SetAdType();
	}
	
	/// <summary>
	/// Raises the validate event.
	/// </summary>
	private void OnValidate()
	{
		// Defaults the target to this object so the icon hides and shows itself.
		if (this.target == null) {
			this.target = this.gameObject;
		}
	}
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	void OnClick()
	{
		// Judge runs again on each click so the interstitial uses the latest settings; when the
		// callback runs later, the ad and status shown can still be the earlier ones.
		this.SetAdType();
		if (this.target != null && this.target.activeSelf) {
			InterstitialManager.Show(this.ad, this.status);
		}
	}
	
	/// <summary>
	/// Sets the type of the ad.
	/// </summary>
	private void SetAdType()
	{
		Action<int, AdTable.Status> action = (int ad, AdTable.Status status) => {
			// Zero or negative means no ad for this placement, so the icon keeps its current
			// state.
			if (ad <= 0) {
				return;
			}
			if (this.target.activeSelf == false) {
				this.target.SetActive(true);
			}
			this.ad = (InterstitialManager.Ad)ad;
			this.status = status;
		};
		AdManager.Judge(this.adType, action);
	}
}
