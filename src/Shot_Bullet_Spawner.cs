/*
 * Fires the player's bullet when Raycast_Demo.isFire is raised and no cooldown is running. It
 * spawns the bullet and muzzle effect at firePosition and pushes the bullet along firePosition.up.
 * Stop_GunReload_Anim then drives the shake and reload animations and holds Allow_Shoot false.
 */
using UnityEngine;
using System.Collections;

public class Shot_Bullet_Spawner : MonoBehaviour {

	public Transform firePosition;
	public AudioSource audio;
	public Rigidbody bulletPrefab;
	public AudioClip shotSound;
	public AudioClip RealoadSound;
	public GameObject Fire_Effect;
	bool Allow_Shoot;
	public Animator Gun_Reload_Anim;
	public Animator Gun_Shake_Anim;
 
	int BulletInitTime;

	// Use this for initialization
	void Start () {
		Allow_Shoot = true;
		Gun_Reload_Anim.SetBool("fire", false);
		Gun_Shake_Anim.SetBool("Gun_Shake", false);
		BulletInitTime = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (Raycast_Demo.isFire  && Allow_Shoot)
		{
			// Clearing the shared flag consumes the request, so one aim period yields one shot.
			Raycast_Demo.isFire = false;
			print("Bullet Fire");
			Gun_Shake_Anim.SetBool("Gun_Shake", true);
			StartCoroutine(Stop_GunReload_Anim());
			Rigidbody dup = Instantiate(bulletPrefab, firePosition.position, firePosition.rotation);
			Instantiate(Fire_Effect, firePosition.position, firePosition.rotation);
			// One-time force, the 75000 / 60 that was tuned at 60 fps.
			dup.AddForce(firePosition.up*1250);
			audio.PlayOneShot(shotSound, 1F);
		}
		  
	}

	IEnumerator Stop_GunReload_Anim()
	{ 
		// Shooting stays blocked for 0.7 + 0.9 + 1 = 2.6 seconds: shake, then the reload animation
		// with its sound, then a pause.
		Allow_Shoot = false;
		yield return new WaitForSeconds (0.7f);
		Gun_Shake_Anim.SetBool("Gun_Shake", false);
		Gun_Reload_Anim.SetBool("fire", true);
		
		audio.PlayOneShot(RealoadSound, 1F);
		yield return new WaitForSeconds (0.9f);
		Gun_Reload_Anim.SetBool("fire", false);
		yield return new WaitForSeconds (1f);
		Allow_Shoot = true;
	}
}
