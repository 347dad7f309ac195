/*
 * Spawns enemy tanks every 60th frame at one of three fixed ground points, never the same point
 * twice in a row, while fewer than three tanks exist. TankCnt is shared with Bullet_Control, which
 * decrements it when a tank is destroyed.
 */
using UnityEngine;

public class Enemy_Genrator : MonoBehaviour {

	private float[] RefPointsArray_X;
	private float[] RefPointsArray_Z;
 	GameObject  currentGameObject ;
	int Object_Creation_Timer = 60;
	int timer;
	int LastPosition;
	public int numOfRefPoints = 3;

	public GameObject sphere;
	public static int TankCnt = 0;
	private static int Enemy_Tank_Count;


	// Use this for initialization
	void Start ()
	{ 
		Enemy_Tank_Count = 0;
		LastPosition = -1;
		timer = 0;
		TankCnt = 0; 

		RefPointsArray_X = new float[numOfRefPoints];
		RefPointsArray_Z = new float[numOfRefPoints];

		RefPointsArray_X[0] = -28;
		RefPointsArray_X[1] = 28;
		RefPointsArray_X[2] = 2;


		RefPointsArray_Z[0] = 5;
		RefPointsArray_Z[1] = 4.5f;
		RefPointsArray_Z[2] = 20;


		  
	}
	
	// Update is called once per frame
	void Update () {

		timer++;

		// Counts frames, not seconds: at 60 fps a spawn attempt comes once per second.
		if(timer % Object_Creation_Timer == 0)
		{   
			int num = GetNonRepateativePosition();

			// LastPosition updates even when the tank cap blocks spawning.
			LastPosition= num;

			float x_value=RefPointsArray_X[num];
			float z_value=RefPointsArray_Z[num];
			float y_value= -2.63f;

			if(TankCnt < 3)
			{
			currentGameObject = Instantiate(sphere , new Vector3(x_value, y_value, z_value), Quaternion.identity);

			Enemy_Tank_Count++;
			
			currentGameObject.name = "Enymy_Tank_" + Enemy_Tank_Count;
			
			TankCnt++;
			 
			print("Object created at: " + TankCnt);	
			}		 
		}
	}

	int GetNonRepateativePosition()
	{    
		// Random.Range with ints excludes the upper bound, giving 0..numOfRefPoints-1; a repeat of
		// LastPosition draws again.
		int num =  Random.Range(0, numOfRefPoints); 

		if(num != LastPosition)
		{   
			return num; 
		}

			return GetNonRepateativePosition();
		 
	}
}
