/*
 * Toggles the manual from one button: each Click flips a local flag and opens or closes the book
 * through Livro's BookToogle. The flag starts false, so the first click opens the book.
 */
using UnityEngine;

public class OnClick : MonoBehaviour {
    public GameObject Livro;
    public GameObject Tab0;
    public GameObject Tab1;
    public GameObject Tab2;
    public GameObject Tab3;
    public GameObject Tab4;
    public GameObject Tab5;
    public GameObject Tab6;
    bool active = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Click(){
        active = !active;
        if (active == true)
        {
            PauseResume.Pause();
            Livro.GetComponent<BookToogle>().Toogle(true);
        }
        else
        {
            PauseResume.Resume();
            Livro.GetComponent<BookToogle>().Toogle(false);
        }
    }
}
