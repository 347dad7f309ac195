/*
 * Stops the device screen from sleeping once this object awakes.
 */
using UnityEngine;

public class WakeLock : MonoBehaviour {

	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

    void Start () {
        //nothing
    }

}
