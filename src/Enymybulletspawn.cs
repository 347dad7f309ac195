using UnityEngine;

public class Enymybulletspawn : MonoBehaviour {

	GameObject target;

	// Use this for initialization
	void Start () {
		// The bullet lives 1.8 seconds.
		Destroy(this.gameObject,1.8f);
		target = GameObject.Find ("Lookat_Point");
	}
	
	// Update is called once per frame
	void Update () {
		// Moves up to 3 units per frame, not scaled by frame time.
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 3);
	}
}
