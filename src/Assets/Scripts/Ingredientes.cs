/*
 * Holds one customer's ingredient rows. Adding a name that matches a row without regard to case
 * increments that row. Any other name gets a new row cloned from baseIngrediente, with the dropped
 * image's sprite and color. Rows are stacked down from startPos every frame, and gerarReceita
 * turns them into a Receita for scoring.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Ingredientes : MonoBehaviour
{
    public IngredienteTemp baseIngrediente;
    List<IngredienteTemp> ingredientes = new List<IngredienteTemp>();
    public RectTransform startPos;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float posY = 0;
        for (int i = 0; i < ingredientes.Count; i++)
        {
            RectTransform rect = ingredientes[i].GetComponent<RectTransform>();
            rect.position = startPos.transform.position + Vector3.down * posY;
            posY += rect.rect.height;
        }
    }

    public int count()
    {
        return ingredientes.Count;
    }

    public void clear()
    {
        for (int i = 0; i < ingredientes.Count; i++)
        {
            // Game objects are destroyed first and the list is cleared afterwards, so indices stay
            // valid during the loop.
            Destroy(ingredientes[i].gameObject);
        }
        ingredientes.Clear();
    }

    public void addIngrediente(Image image, string nome, bool isPack)
    {
        foreach (IngredienteTemp i in ingredientes)
        {
            if (i.nome.ToLower().Equals(nome.ToLower()))
            {
                i.add();
                return;
            }
        }
        IngredienteTemp novo = Instantiate(baseIngrediente).GetComponent<IngredienteTemp>();
        novo.nome = nome;
        novo.isPack = isPack;
        novo.image.sprite = image.sprite;
        novo.image.color = image.color;
        novo.gameObject.transform.SetParent(this.transform, false);
        novo.ingredientes = this;
        ingredientes.Add(novo);
    }

    public void removeIngrediente(string nome)
    {
        for (int i = 0; i < ingredientes.Count; i++)
        {
            if (ingredientes[i].nome.ToLower().Equals(nome.ToLower()))
            {
                GameObject g = ingredientes[i].gameObject;
                // Only the first matching row is removed; it leaves the list before Destroy, so
                // the layout loop no longer touches it.
                ingredientes.RemoveAt(i);
                Destroy(g);
                return;
            }
        }
    }

    public Receita gerarReceita()
    {
        Receita receita = new Receita();
        receita.ingredientes = new Ingrediente[ingredientes.Count];
        for (int i = 0; i < ingredientes.Count; i++)
        {
            receita.ingredientes[i] = new Ingrediente();
            receita.ingredientes[i].nome = ingredientes[i].nome;
            // Quantities are stored as strings of the raw count, so 2 packs give "2", not the 14
            // that the row displays.
            receita.ingredientes[i].quantidade = ingredientes[i].quantidade.ToString();
        }
        return receita;
    }
}
