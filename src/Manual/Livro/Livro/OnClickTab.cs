/*
 * A MonoBehaviour exposing a public ChangeEntity method that a UI event can target.
 */
using UnityEngine;

public class OnClickTab : MonoBehaviour {
   
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeEntity()
    {
        
    }

}
