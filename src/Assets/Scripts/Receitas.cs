/*
 * Holds one recipe per orixa index and passes quantity reads and writes to it; an index outside
 * receitas throws.
 */
using UnityEngine;

public class Receitas : MonoBehaviour {
    public Receita[] receitas;
    public Receita teste;
	// Use this for initialization
	void Start () {
	
	}
	
    public int getQuantidade(int orixa, string ingrediente)
    {
        return receitas[orixa].getQuantidade(ingrediente);
    }

    public void setQuantidade(int orixa, string ingrediente, int quantidade)
    {
        receitas[orixa].setQuantidade(ingrediente, quantidade);
    }
}
