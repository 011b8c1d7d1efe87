/*
 * Spawns customers with a random problem and keeps at most three queued. Each frame it stacks them
 * down from startPos and shows the selected customer's problem text in the description panel.
 * Spawns are scheduled with Invoke, and a new customer becomes current only when none is selected.
 * Removing the current customer selects the first one left.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class ClienteGerador : MonoBehaviour
{
    public Cliente clienteBase;
    public float delay;
    public float delayRandom;
    public Problema[] problemas;
    List<Cliente> clientes = new List<Cliente>();
    public RectTransform startPos;
    public Score score;
    public Cliente clienteAtual;
    public Text descricaoText;
    public GameObject ingredientesPos;

    // Use this for initialization
    void Start()
    {
        gerarCliente();
    }

    // Update is called once per frame
    void Update()
    {

        float posY = 0;
        for (int i = 0; i < clientes.Count; i++)
        {
            RectTransform rect = clientes[i].GetComponent<RectTransform>();
            rect.position = startPos.transform.position + Vector3.down * posY;
            // Each row sits below the one before by that row's height, so rows of 50 and 60 put
            // the third row 110 below startPos.
            posY += rect.rect.height;
        }

        if (clienteAtual != null)
        {
            descricaoText.transform.parent.gameObject.SetActive(true);
            descricaoText.text = clienteAtual.problema.text;
        }
        else
        {
            descricaoText.transform.parent.gameObject.SetActive(false);
        }

        // The IsInvoking check keeps only one spawn pending; the wait is drawn from delay plus or
        // minus delayRandom, so 3 and 1 give 2 to 4 seconds.
        if (!IsInvoking("gerarCliente") && clientes.Count < 3)
        {
            Invoke("gerarCliente", UnityEngine.Random.Range(this.delay - delayRandom, delay + delayRandom));
        }
    }

    void gerarCliente()
    {
        Problema problema = problemas[UnityEngine.Random.Range(0, problemas.Length)];
        Cliente c = Instantiate(clienteBase.gameObject).GetComponent<Cliente>();
        c.problema = problema;
        c.transform.SetParent(this.transform, false);
        c.gerador = this;
        c.score = score;
        clientes.Add(c);
        if (clienteAtual == null)
        {
            clienteAtual = c;
            clienteAtual.selecionar();
        }


    }

    public void removerCliente(Cliente c)
    {
        clientes.Remove(c);
        c.remover();
        DestroyObject(c.gameObject);
        if (clienteAtual == c && clientes.Count > 0)
        {
            // selecionar hides all panels and makes this first customer current.
            clientes[0].selecionar();
        }

    }

    public void esconderTodos()
    {
        foreach (Cliente c in clientes)
        {
            c.esconder();
        }
    }

    public Ingredientes getIngredientesAtual()
    {
        return clienteAtual.getIngredientes();
    }
}
