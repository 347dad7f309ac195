/*
 * Flashes the Blood_Img overlay for 0.3 seconds whenever an enemy bullet enters this object's
 * trigger, and keeps it hidden otherwise.
 */
using UnityEngine;
using System.Collections;

public class Blood_Show_Obj : MonoBehaviour {

	public GameObject Blood_Img;

	// Use this for initialization
	void Start () {
		Blood_Img.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// Matches the name Unity gives to instantiated copies of a prefab named Enemy_Bullet.
		if(col.gameObject.name=="Enemy_Bullet(Clone)")
		{
			print ("####################");
			Blood_Img.SetActive (true);
			StartCoroutine (Blood_Effect_Remove());		
		}
	}

	IEnumerator Blood_Effect_Remove()
	{
		yield return new WaitForSeconds (0.3f);
		Blood_Img.SetActive (false);
	}
}
