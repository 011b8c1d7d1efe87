/*
 * Drag source for one ingredient. A drag spawns a copy of image under dragArea that follows the
 * pointer, adds an optional label and slides the menu area out. Each drag step looks for a pot
 * collider on poteLayer; once one is found the copy stops following and FixedUpdate pulls it in.
 * Close enough, it is added to the current customer's ingredients. A release that reaches no pot
 * gives the copy a Rigidbody2D so it falls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Random = UnityEngine.Random;

public class Drag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public GameObject image;
    public GameObject dragArea;
    public GameObject labelBase;

    public AudioSource pegar;
    public AudioSource soltar;

    public Fade area;
    public LayerMask poteLayer;

    public ClienteGerador clientes;

    public string nome;
    public bool isPack;
    private GameObject drag;

    private Vector2 dragOffset;
    private Collider2D sugando;

    private GameObject label;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData data)
    {
        sugando = null;
        // A copy left from the previous drag is destroyed before a new one starts.
        if (drag != null)
        {
            Destroy(drag);
        }
        drag = Instantiate(image);
        drag.transform.SetParent(dragArea.transform, false);
        drag.transform.position = transform.position;
        // The offset keeps the grab point under the pointer instead of snapping the copy's center
        // to it.
        dragOffset = data.position - (Vector2)transform.position;
        area.state = false;

        if (labelBase != null)
        {
            label = Instantiate(labelBase);
            label.transform.SetParent(drag.transform, false);
            label.transform.localPosition = Vector3.zero;
        }

        pegar.Play();
    }

    public void OnDrag(PointerEventData data)
    {
        if (drag != null)
        {
            if (sugando == null)
            {
                drag.transform.position = data.position - dragOffset;
                Collider2D col = drag.GetComponent<Collider2D>();
                sugando = Physics2D.OverlapCircle(col.bounds.center, col.bounds.extents.x, poteLayer.value);
            }
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (drag != null)
        {
            if (sugando == null)
            {
                drag.AddComponent<Rigidbody2D>();
                if (label != null)
                {
                    Destroy(label);
                }
            }
        }

        soltar.Play();
    }

    void FixedUpdate()
    {
        if (drag != null)
        {
            if (sugando != null)
            {
                if (label != null)
                {
                    Destroy(label);
                }

                // Each physics step covers a fifth of the remaining distance, so 100 units away
                // becomes 80, then 64.
                drag.transform.position += (sugando.bounds.center - drag.transform.position) / 5;
                Image image = drag.GetComponent<Image>();
                Color color = image.color;
                color.a = (sugando.bounds.center - drag.transform.position).magnitude / 30;
                // Scale shrinks with distance: 30 units away gives scale 1, and 15 gives 0.5.
                image.transform.localScale = Vector3.one * ((sugando.bounds.center - drag.transform.position).magnitude / 30);
                // The copy is used up only within 10 units and while a customer is selected;
                // otherwise it keeps hovering at the pot.
                if ((drag.transform.position - sugando.bounds.center).magnitude < 10 && clientes.clienteAtual != null)
                {
                    clientes.getIngredientesAtual().addIngrediente(image, nome, isPack);
                    Destroy(drag);
                    sugando = null;
                }
            }
        }
    }
}
