/*
 * The manual book. set shows only the page at the given index. Toogle shows or hides the book,
 * setting timeScale to 0 while it is open and back to 1 when it closes.
 */
using UnityEngine;

public class BookToogle : MonoBehaviour {
    public  GameObject[] texts;
   
    public void set(int pagina)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].SetActive(false);
        }

        texts[pagina].SetActive(true);
    }

    public void Toogle(bool p)
    {
        if (!p)
        {
			Time.timeScale = 1f;
        }
        else
        {
			Time.timeScale = 0f;
        }
        gameObject.SetActive(p);
    }

	// Use this for initialization
	void Start () {
        this.gameObject.SetActive(false);
        this.set(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
