/*
 * Casts a ray along this object's local back direction. While the ray touches an enemy-tagged
 * collider, it tints Enemy red and raises the shared isFire flag after more than one second of
 * accumulated aim time. Shot_Bullet_Spawner reads and clears that flag.
 */
using UnityEngine;

public class Raycast_Demo : MonoBehaviour {

	public float rayLength = 1f;

	private RaycastHit hit;

	public GameObject Enemy;
	public GameObject cam;
	float minFov = 15f;
	float maxFov = 90f;
	float sensitivity = 10f;
    public static bool isFire = false;
	float Bullet_Fire_Cnt;
	// Use this for initialization
	void Start () {
		isFire = false;
		  
	}
	
	// Update is called once per frame
	void Update () {
		 
		bool isHit = Physics.Raycast (new Ray (transform.position, transform.TransformDirection (Vector3.back)),out hit, rayLength);
		Debug.DrawRay (transform.position, transform.TransformDirection (Vector3.back) * rayLength, Color.red);

		// Only a complete miss resets isFire and the green color; a hit on an untagged object
		// changes neither.
		if (isHit) {
			print ("ray collided on right side with : " + hit.transform.name);
			if(hit.transform.tag == "Enymy" || hit.transform.tag=="Head_Shot" || hit.transform.tag=="Enymy1" || hit.transform.tag=="Head_Shot1")
			{
				Enemy.GetComponent<Renderer> ().material.color = Color.red;
			Debug.DrawRay (transform.position, transform.TransformDirection (Vector3.back) * rayLength, Color.green);
			// The counter is not cleared on a miss, so aim time from separate sightings adds up.
			Bullet_Fire_Cnt += Time.deltaTime;
				if(Bullet_Fire_Cnt > 1)
				{
					Bullet_Fire_Cnt = 0;
					isFire = true;
					 
				}
			}
		} else {
			print ("no collision....");
			Enemy.GetComponent<Renderer> ().material.color = Color.green;
			isFire = false;
		}
	}
}
