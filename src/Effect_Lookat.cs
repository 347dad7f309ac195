using UnityEngine;

public class Effect_Lookat : MonoBehaviour {

	GameObject target;
	// Use this for initialization
	void Start () {
	
		// The effect lives 1.7 seconds.
		Destroy (this.gameObject, 1.7f); 
		// The scene needs an object named Lookat_Point, or Update throws.
		target = GameObject.Find ("Lookat_Point");
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target.transform);    
	}
}
