using UnityEngine;
using System.Collections;

public class Scene_Change : MonoBehaviour {

	public string Level_Name;
	// Use this for initialization
	void Start () {
		StartCoroutine (Load_New_Scene ());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator Load_New_Scene()
	{
		// Waits 4 seconds before loading Level_Name.
		yield return new WaitForSeconds (4f);
		Application.LoadLevel (Level_Name);
	}
}
