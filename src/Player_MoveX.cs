using UnityEngine;

public class Player_MoveX : MonoBehaviour {

	public float Max_X,Min_X;
	public float Enymy_Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Moves along local X, so the 180° turn reverses direction.
		transform.Translate (new Vector3(Enymy_Speed * Time.deltaTime, 0, 0)); 

		// Turning at each bound makes the enemy pace between Min_X and Max_X.
		if(transform.position.x > Max_X)
		{
			transform.eulerAngles = new Vector3(0, 180, 0);
		}
		else if(transform.position.x < Min_X)
		{
			transform.eulerAngles = new Vector3(0, 0, 0);
		}
		
	}
}
