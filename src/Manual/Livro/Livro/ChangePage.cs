/*
 * Holds an ArrayList of pages; InitPages appends seven entries each time it runs, so calling it
 * twice leaves fourteen.
 */
using UnityEngine;
using System.Collections;

public class ChangePage : MonoBehaviour {
   
    System.Collections.ArrayList pages = new System.Collections.ArrayList();
	
    void InitPages()
    {
        pages.Add(string.Empty);
        pages.Add(string.Empty);
        pages.Add(string.Empty);
        pages.Add(string.Empty);
        pages.Add(string.Empty);
        pages.Add(string.Empty);
        pages.Add(string.Empty);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Change()
    {

    }
}
