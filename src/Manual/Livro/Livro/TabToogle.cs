/*
 * Shows or hides its own game object on request, logging the object's name each time.
 */
using UnityEngine;

public class TabToogle : MonoBehaviour
{ 

    public void ToogleT(bool p)
    {
        print("toogled " + gameObject.name);
        gameObject.SetActive(p);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
