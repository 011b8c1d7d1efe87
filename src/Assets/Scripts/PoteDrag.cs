/*
 * The pot the player drags onto an offering place to deliver the current customer's ingredients.
 * While held it follows the pointer, tilts with its sideways motion and enlarges the place under
 * the mouse; released, it eases back to its start. A drop on a Local, with a selected customer who
 * has ingredients, plays the sound, scores those ingredients against the recipe at that Local's
 * index and removes the customer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PoteDrag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public LayerMask lugaresLayers;
    public Receitas receitas;
    public Score score;
    public ClienteGerador clientes;
    public AudioSource despacho;

    Vector2 dragOffset;
    Vector3 startPos;
    Vector3 lastPos;
    Quaternion startRotation;
    bool returnStart;

    void Start()
    {
        startPos = transform.position;
        startRotation = transform.rotation;
        returnStart = true;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        returnStart = false;
        dragOffset = data.position - (Vector2)transform.position;
    }

    public void OnDrag(PointerEventData data)
    {
        transform.position = data.position - dragOffset;
    }

    public void OnEndDrag(PointerEventData data)
    {
        returnStart = true;
        Collider2D c = Physics2D.OverlapPoint(Input.mousePosition, lugaresLayers.value);
        if (c != null && clientes.clienteAtual != null && clientes.clienteAtual.ingredientes.count() > 0)
        {

            Local l = c.gameObject.GetComponent<Local>();
            despacho.Play();
            Receita r = clientes.clienteAtual.ingredientes.gerarReceita();
            print("Local Certo: " + l.i);
            print("Local : " + clientes.clienteAtual.problema.orixa);
            print("Receita Certa:");
            for (int i = 0; i < receitas.receitas[l.i].ingredientes.Length; i++)
            {
                print("nome: " + receitas.receitas[l.i].ingredientes[i].nome + ", quantidade: " + receitas.receitas[l.i].ingredientes[i].quantidade);
            }
            print("Na Mesa:");
            for (int i = 0; i < r.ingredientes.Length; i++)
            {
                print("nome: " + r.ingredientes[i].nome + ", quantidade: " + r.ingredientes[i].quantidade);
            }
            print(receitas.receitas[l.i].compara(r));
            // The wrong place costs a flat 5; the right one scores from compara, where 0 means an
            // exact match.
            if (clientes.clienteAtual.problema.orixa != l.i)
            {
                score.score -= 5;
            }
            else
            {
                int diferenca = receitas.receitas[l.i].compara(r);
                // Difference 0 gives +40, -1 gives +20, -4 gives -20 and -9 gives -70; Score then
                // clamps the total at 0.
                if (diferenca > -2)
                {
                    score.score += (diferenca + 2) * 20;
                }
                else
                {
                    score.score += (diferenca + 2) * 10;
                }
            }
            clientes.removerCliente(clientes.clienteAtual);
        }
    }

    void FixedUpdate()
    {

        transform.rotation = startRotation;
        // Rotation is reset each step and tilted by half the x movement since the last step, so
        // moving 10 units right tilts 5 degrees clockwise.
        transform.Rotate(Vector3.forward, -(transform.position.x - lastPos.x) * 0.5f);
        lastPos = transform.position;

        if (returnStart)
        {
            transform.position += (startPos - transform.position) / 5;
        }


        Collider2D c = Physics2D.OverlapPoint(Input.mousePosition, lugaresLayers.value);
        // The test matches the one for delivery, so a place grows only when a drop there would be
        // accepted.
        if (c != null && (!returnStart) && clientes.clienteAtual != null && clientes.clienteAtual.ingredientes.count() > 0)
        {
            Local l = c.gameObject.GetComponent<Local>();
            l.over();
        }
    }
}
