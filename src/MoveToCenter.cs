/*
 * Turns this object toward Lookat_Point every frame and walks it there at 0.8 units per second
 * until it is within 7 units, holding its height at the -2.63 spawn level.
 */
using UnityEngine;

public class MoveToCenter : MonoBehaviour {

	GameObject target;
	float dist;
	// Use this for initialization
	void Start () {
		target = GameObject.Find ("Lookat_Point");
	}
	
	// Update is called once per frame
	void Update () {		  

		dist = Vector3.Distance (target.transform.position, transform.position);

		transform.LookAt(target.transform);     
		if(dist > 7)
		{
		transform.position = Vector3.MoveTowards (new Vector3(transform.position.x, -2.63f, transform.position.z), target.transform.position, 0.8f*Time.deltaTime);
		}
	 
	}
}
