/*
 * Static Pause and Resume hooks called when the manual opens and closes; game time itself is set
 * by BookToogle.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    internal static void Pause()
    {
        
    }

    internal static void Resume()
    {
        
    }
}
