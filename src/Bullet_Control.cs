/*
 * Resolves a fired bullet's trigger hits against enemy colliders, choosing the outcome by tag.
 * Head_Shot and Enymy hits hide the enemy, and coroutines running on this bullet reactivate it 15
 * seconds later. Head_Shot1 and Enymy1 hits destroy the enemy and decrement
 * Enemy_Genrator.TankCnt, which frees a spawn slot. Head shots also raise
 * Remove_Text.IsTextVisible for 0.7 seconds and play the shot sound.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Control : MonoBehaviour {

	public GameObject BloodEffect;
	Vector3 PlayerDeadPosition;
	public AudioSource audio;
	public AudioClip shotSound;
	GameObject HeadShotEnemy,BodyShotEnemy;

	// Use this for initialization
	void Start () {
	 
	    // The 16.5 second lifetime outlasts the longest restore coroutine (0.7 + 15 = 15.7 s).
	    // Destroying the bullet earlier would stop its coroutines and leave the enemy hidden for
	    // good.
	    Destroy (this.gameObject, 16.5f);
		 
	}
	 
	void OnTriggerEnter(Collider col)
	{   
		if(col.gameObject.tag=="Head_Shot")
		{ 
			// Disabling the collider stops this bullet from registering a second hit.
			GetComponent<Collider>().enabled = false;
			print ("Head_Shot");
			PlayerDeadPosition = col.transform.position;
			HeadShotEnemy = col.transform.parent.gameObject;
			HeadShotEnemy.SetActive(false);
			Instantiate (BloodEffect, PlayerDeadPosition, transform.rotation);
			Remove_Text.IsTextVisible = true;
			StartCoroutine (Hide_Text_Restore_Enemy ());
			audio.PlayOneShot(shotSound, 1F);
		}

		if(col.gameObject.tag=="Enymy")
		{ 
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Restore_Enemy ());
			BodyShotEnemy = col.gameObject;
			BodyShotEnemy.SetActive(false);
			PlayerDeadPosition = col.transform.position;
			Instantiate (BloodEffect, new Vector3(PlayerDeadPosition.x, PlayerDeadPosition.y + 1, PlayerDeadPosition.z), transform.rotation);
		}

		if(col.gameObject.tag=="Head_Shot1")
		{ 
			GetComponent<Collider>().enabled = false;
			PlayerDeadPosition = col.transform.position;
			// The tagged collider is a child, so its parent object is the whole enemy.
			Destroy(col.transform.parent.gameObject);
			Instantiate (BloodEffect, PlayerDeadPosition, transform.rotation);
			Remove_Text.IsTextVisible = true;
			audio.PlayOneShot(shotSound, 1F);
			StartCoroutine (Hide_Text ());
			Enemy_Genrator.TankCnt--;
		}

		if(col.gameObject.tag=="Enymy1")
		{ 
			GetComponent<Collider>().enabled = false;
			Destroy(col.transform.parent.gameObject);
			PlayerDeadPosition = col.transform.position;
			Instantiate (BloodEffect, new Vector3(PlayerDeadPosition.x, PlayerDeadPosition.y + 1, PlayerDeadPosition.z), transform.rotation);
			Enemy_Genrator.TankCnt--;
		}
	} 

	IEnumerator Hide_Text_Restore_Enemy()
	{
		yield return new WaitForSeconds (0.7f);
		Remove_Text.IsTextVisible = false;
		yield return new WaitForSeconds (15f);
		HeadShotEnemy.SetActive (true);		
	}

	IEnumerator Restore_Enemy()
	{
		yield return new WaitForSeconds (15f);
		BodyShotEnemy.SetActive (true);
	}
	IEnumerator Hide_Text()
	{
		yield return new WaitForSeconds (0.7f);
		Remove_Text.IsTextVisible = false;
	}
}
