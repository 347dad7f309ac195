/*
 * Makes an enemy fire bullets from EnemyfirePosition at randomized frame intervals. Each shot
 * plays the shot sound and holds the Enemy_Fire animator flag on for one second.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Bullet_Shoot : MonoBehaviour {

	public Transform EnemyfirePosition;
	public AudioSource audio;
	public Rigidbody bulletPrefab;
	public AudioClip shotSound;
	public Animator Enemy_Fire_Anim;
	int BulletInitTime;

	// Use this for initialization
	void Start () {
		BulletInitTime = 0;
	}
	
	// Update is called once per frame
	void Update () {

		BulletInitTime++;
		// A new threshold in 300..499 is drawn every frame, so each shot comes 300 to 499 frames
		// after the last, about 5 to 8.3 seconds at 60 fps.
		int FireTime = Random.Range (300, 500);
		if (BulletInitTime >= FireTime)
		{
			BulletInitTime = 0;
			print ("Bullet Fire");
			StartCoroutine(Stop_GunReload_Anim());
			Instantiate(bulletPrefab, EnemyfirePosition.position, EnemyfirePosition.rotation);
			audio.PlayOneShot(shotSound, 1F);
		}

	}

	IEnumerator Stop_GunReload_Anim()
	{
		Enemy_Fire_Anim.SetBool ("Enemy_Fire", true);
		yield return new WaitForSeconds (1f);
		Enemy_Fire_Anim.SetBool ("Enemy_Fire", false);
	}
}
