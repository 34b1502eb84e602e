/*
 * Sends actionName as a message to obj once; later Buy calls are ignored until Reset clears
 * buyFlag.
 */
using UnityEngine;

public class BuyConfirmation : MonoBehaviour {
	public UILabel price;
	public UISprite icon;
	public UISprite priceIcon;
	
	public GameObject obj;
	public string	actionName;
	public bool buyFlag;
	
	private void Buy(){
		
		if(!buyFlag)
		{	
			buyFlag = true;
			obj.SendMessage(actionName);
			
		}
		
	}
	
	private void Reset(){
		buyFlag = false;
	}
}
