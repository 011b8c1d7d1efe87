/*
 * On a click, slides its own panel in and sends every other listed panel out, by setting the state
 * flag that each Fade animates toward.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CategoriaBotao : MonoBehaviour, IPointerClickHandler
{
    public Fade area;
    public Fade[] outros;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData data)
    {
        area.state = true;
        foreach (Fade f in outros)
        {
            f.state = false;
        }
    }
}
