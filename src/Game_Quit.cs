using UnityEngine;

public class Game_Quit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Escape also receives the Android back button.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit(); 
		}

	}
}
