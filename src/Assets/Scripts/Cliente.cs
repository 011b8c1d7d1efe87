/*
 * One waiting customer: it shows a random face and drains a patience bar at its problem's speed.
 * On timeout it costs 20 points and asks the generator to remove it. Its ingredient panel is moved
 * from the customer row up to the row's grandparent, at the generator's ingredients position, so
 * only the selected customer's panel shows. Selecting a customer hides every panel through the
 * generator, shows its own and makes it current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class Cliente : MonoBehaviour, IPointerClickHandler
{
    public GameObject bar;
    public Image face;
    public Sprite[] faces;
    public Problema problema;
    public float time;
    public ClienteGerador gerador;
    public Score score;
    public Ingredientes ingredientes;

    // Use this for initialization
    void Start()
    {
        time = 1;
        ingredientes.transform.SetParent(this.transform.parent.parent, false);
        ingredientes.transform.position = gerador.ingredientesPos.transform.position;
        face.sprite = faces[UnityEngine.Random.Range(0, faces.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        bar.transform.localScale = new Vector3(time, bar.transform.localScale.y, bar.transform.localScale.z);
        // time starts at 1, so a speed of 0.5 empties the bar in 2 seconds.
        time -= problema.speed * Time.deltaTime;
        if (time < 0)
        {
            score.score -= 20;
            gerador.removerCliente(this);
        }
    }

    public void mostrar()
    {
        ingredientes.gameObject.SetActive(true);
    }

    public void esconder()
    {
        ingredientes.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData data)
    {
        selecionar();
    }

    public void selecionar()
    {
        gerador.esconderTodos();
        mostrar();
        gerador.clienteAtual = this;
    }

    public Ingredientes getIngredientes()
    {
        return ingredientes;
    }

    public void remover()
    {
        DestroyObject(ingredientes.gameObject);
    }
}

[Serializable]
public class Problema
{
    public int orixa;
    public string text;
    public float speed;
}
