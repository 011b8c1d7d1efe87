/*
 * Recipe data and scoring. An Ingrediente's nome may list comma-separated alternatives with a
 * matching comma-separated quantidade, such as nome "a,b" with quantidade "2,-1"; a quantity of -1
 * means that name must be absent. Names are trimmed and compared without regard to case.
 */
using UnityEngine;

[System.Serializable]
public class Ingrediente
{
    public string nome;
    public string quantidade;
}

[System.Serializable]
public class Receita
{
    public Ingrediente[] ingredientes;

    void Start()
    {

    }

    void Update()
    {

    }

    public int getQuantidade(string ingrediente)
    {
        for (int i = 0; i < ingredientes.Length; i++)
        {
            string[] nomes = ingredientes[i].nome.Split(',');
            for (int k = 0; k < nomes.Length; k++)
            {
                if (nomes[k].ToLower().Trim().Equals(ingrediente.ToLower().Trim()))
                {
                    // Alternatives match by position, so the k-th name takes the k-th quantity;
                    // int.Parse throws if that entry is missing or not numeric.
                    return int.Parse(ingredientes[i].quantidade.Split(',')[k]);
                }
            }
        }
        return 0;
    }

    bool existeIngrediente(string ingrediente)
    {
        for (int i = 0; i < ingredientes.Length; i++)
        {
            string[] nomes = ingredientes[i].nome.Split(',');
            foreach (string nomeTemp in nomes)
            {
                if (nomeTemp.ToLower().Trim().Equals(ingrediente.ToLower().Trim()))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void setQuantidade(string ingrediente, int quantidade)
    {
        for (int i = 0; i < ingredientes.Length; i++)
        {
            string[] nomes = ingredientes[i].nome.Split(',');
            for (int k = 0; k < nomes.Length; k++)
            {
                if (nomes[k].ToLower().Trim().Equals(ingrediente.ToLower().Trim()))
                {
                    string[] tmp = ingredientes[i].quantidade.Split(',');
                    tmp[k] = quantidade.ToString();
                    // Every matching entry is updated, not just the first.
                    ingredientes[i].quantidade = string.Join(",", tmp);
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for an exact match and a negative value for differences. Each expected entry adds
    /// its best alternative, scored as minus the absolute difference, and a present -1 name returns
    /// -9 at once. Each delivered name the recipe lacks subtracts its quantity. Expecting a=2 while
    /// b=1 is delivered gives -2 for a and -1 for b, so -3.
    /// </summary>
    public int compara(Receita r)
    {
        int resul = 0;

        for (int i = 0; i < ingredientes.Length; i++)
        {
            int best = -99;
            string[] nomes = ingredientes[i].nome.Split(',');
            for (int k = 0; k < nomes.Length; k++)
            {
                int atual = int.Parse(ingredientes[i].quantidade.Split(',')[k]);
                int real = r.getQuantidade(nomes[k]);
                if (atual == -1)
                {
                    if (real != 0)
                    {
                        return -9;
                    }
                    else
                    {
                        best = 0;
                    }
                }
                else
                {
                    best = Mathf.Max(best, -Mathf.Abs(real - atual));
                }
            }

            resul += best;
        }

        for (int i = 0; i < r.ingredientes.Length; i++)
        {
            int best = 0;
            string[] nomes = r.ingredientes[i].nome.Split(',');
            for (int k = 0; k < nomes.Length; k++)
            {
                if (!existeIngrediente(nomes[k]))
                {
                    best -= r.getQuantidade(nomes[k]);
                }
            }

            resul += best;
        }

        return resul;
    }
}
