/*
 * One row of the ingredient list, showing a count that pops to double size on each addition and
 * eases back. Pack rows show the count times 7, so 2 packs show 14. Removing the last unit makes
 * the owning Ingredientes drop the row by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngredienteTemp : MonoBehaviour
{
    public Image image;
    public Text text;
    Vector3 startScale;
    public Ingredientes ingredientes;
    public string nome;
    public int quantidade;
    public bool isPack;

    // Use this for initialization
    void Start()
    {
        startScale = image.transform.localScale;
        image.transform.localScale = startScale * 2;
        // Starts at 1 because a row is created for its first unit.
        quantidade = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPack)
        {
            text.text = quantidade.ToString();
        }
        else
        {
            text.text = (quantidade * 7).ToString();
        }
    }

    void FixedUpdate()
    {
        image.transform.localScale += (startScale - image.transform.localScale) / 5;
    }

    public void remove()
    {
        quantidade--;
        if (quantidade <= 0)
        {
            ingredientes.removeIngrediente(nome);
        }
    }

    public void add()
    {
        quantidade++;
        image.transform.localScale = startScale * 2;
    }
}
