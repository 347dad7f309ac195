using UnityEngine;

public class Player_MoveZ : MonoBehaviour {


	public float Max_Z, Min_Z;
	public float Enymy_Speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Moves along local Z, so the 180° turn reverses direction.
		transform.Translate (new Vector3 (0, 0, Enymy_Speed * Time.deltaTime));

		// Turning at each bound makes the enemy pace between Min_Z and Max_Z.
		if(transform.position.z > Max_Z)
		{
			transform.eulerAngles = new Vector3(0, 180, 0);
		}
		else if(transform.position.z < Min_Z)
		{
			transform.eulerAngles = new Vector3(0, 0, 0);
		}
		
	}
}
