/*
 * Loads the scene at build index 1 when Play is invoked.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play(){
		Application.LoadLevel(1);
	}
}
