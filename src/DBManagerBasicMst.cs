using UnityEngine;

public class DBManagerBasicMst : MonoBehaviour {

	// Use this for initialization
	private static bool objCreated = false;
	/// <summary>
	/// Only the first instance survives scene loads; later copies destroy themselves while the
	/// static flag remains set.
	/// </summary>
	void  Awake (){
		if(!objCreated){
			DontDestroyOnLoad(gameObject);
			objCreated = true;
		}else{
			Destroy(gameObject);
		}
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnApplicationQuit (){
	}
}
