using UnityEngine;

public class Remove_Text : MonoBehaviour {

	public GameObject Text_View;
	public static bool IsTextVisible =false;
	// Use this for initialization
	void Start () {
		Text_View.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		// Mirrors the static flag each frame so bullets can show or hide the text.
		if (!IsTextVisible) {
			Text_View.SetActive (false);
		}
		if (IsTextVisible) {
			Text_View.SetActive (true);
		}
	}
}
