using UnityEngine;

public class DBManagerBasic : MonoBehaviour {

	// Use this for initialization
	private static bool objCreated = false;
	/// <summary>
	/// Only the first instance survives scene loads; any later copy destroys itself, so the static
	/// flag must stay set for the app's lifetime.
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
