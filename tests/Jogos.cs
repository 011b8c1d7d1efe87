/*
 * Xunit tests that play the game through Jogo's command parser and the Player loop, then inspect
 * the scene graph, component fields and printed output. Each test starts a fresh game with
 * Jogo.Iniciar, whose scene load destroys all roots and clears pending invokes. Most tests enter
 * the kitchen through the Cozinha helper. Every Executar call advances game time, so the waits and
 * assertions depend on how many commands ran before them. Player, Time and Console are static and
 * shared by every test in the process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Jogos
{
    static string[] orixas = { "Ogum", "Oxum", "Omolu" };
    /// <summary>
    /// Row i holds the category and item pairs that make orixa i's offering, and ColocarOferenda
    /// drops both into the pot.
    /// </summary>
    static string[][] oferendas =
    {
        new[] { "Comidas", "Inhame", "Enfeites", "Dende" },
        new[] { "Comidas", "Canjica", "Enfeites", "Mel" },
        new[] { "Comidas", "Pipoca", "Enfeites", "Dende" }
    };

    /// <summary>
    /// A name that is not on screen makes Jogo.Achar return null, so this throws and fails the test
    /// instead of returning null.
    /// </summary>
    static T Achar<T>(string nome)
    {
        return Jogo.Achar(nome).GetComponent<T>();
    }

    /// <summary>
    /// The click and the second of frames that Executar runs leave the kitchen built, with its
    /// first client already waiting.
    /// </summary>
    static ClienteGerador Cozinha()
    {
        Jogo.Iniciar();
        Jogo.Executar("click Jogar");
        return Achar<ClienteGerador>("Clientes");
    }

    static Cliente[] Clientes()
    {
        // Hierarchy order and active objects only, so the client template under the inactive
        // Prefabs root is never counted.
        return Player.Objects().Select(g => g.GetComponent<Cliente>()).Where(c => c != null).ToArray();
    }

    static string[] Textos(string nome)
    {
        // Matches by name prefix, and every match must carry a Text.
        return Player.Objects().Where(g => g.name.StartsWith(nome)).Select(g => g.GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// Each call runs two commands, so it advances about 2 s of game time.
    /// </summary>
    static void Colocar(string categoria, string nome)
    {
        Jogo.Executar("click " + categoria);
        Jogo.Executar("drag " + nome + " Pote");
    }

    static void ColocarOferenda(int orixa)
    {
        Colocar(oferendas[orixa][0], oferendas[orixa][1]);
        Colocar(oferendas[orixa][2], oferendas[orixa][3]);
    }

    [Fact]
    public void MenuAbreACozinha()
    {
        Jogo.Iniciar();
        Assert.Null(Jogo.Achar("Pote"));
        Jogo.Executar("click Jogar");
        Assert.Null(Jogo.Achar("Jogar"));
        Assert.NotNull(Jogo.Achar("Pote"));
    }

    [Fact]
    public void ClientesChegamUmSobOutroAteTres()
    {
        ClienteGerador gerador = Cozinha();
        Cliente primeiro = Clientes().Single();
        Assert.Equal(primeiro, gerador.clienteAtual);
        Assert.Equal(primeiro.problema.text, Achar<Text>("Descricao").text);
        Assert.Contains(primeiro.face.sprite, primeiro.faces);
        Jogo.Executar("wait 3");
        Assert.Single(Clientes());
        Jogo.Executar("wait 40");
        // After about 44 s the test expects exactly three clients, each 60 below the last.
        Assert.Equal(new float[] { 540, 480, 420 }, Clientes().Select(c => c.transform.position.y));
    }

    [Fact]
    public void PacienciaAcabaEOClienteVaiComSuaBandeja()
    {
        ClienteGerador gerador = Cozinha();
        Cliente primeiro = gerador.clienteAtual;
        // The large delay stops new arrivals during the waits, and starting from 100 makes the
        // 20-point loss show as 80.
        gerador.score.score = 100;
        gerador.delay = 1000;
        Jogo.Executar("wait 10");
        Assert.InRange(primeiro.bar.transform.localScale.x, 0.75f, 0.8f);
        Jogo.Executar("wait 40");
        // Both comparisons use Object's == overload, which treats destroyed objects as null, so
        // the client and its tray must both be gone.
        Assert.True(primeiro == null && primeiro.ingredientes == null);
        Assert.Equal(80, gerador.score.score);
        Cliente segundo = Clientes().Single();
        Assert.Equal(segundo, gerador.clienteAtual);
        Assert.Equal(segundo.problema.text, Achar<Text>("Descricao").text);
        Colocar("Comidas", "Inhame");
        Assert.Equal(1, segundo.ingredientes.count());
        Jogo.Executar("wait 15");
        Assert.Null(Jogo.Achar("Descricao"));
        Colocar("Comidas", "Canjica");
        Assert.Empty(Textos("Quantidade"));
    }

    [Fact]
    public void ClicarNumClienteMostraSoASuaBandeja()
    {
        ClienteGerador gerador = Cozinha();
        Jogo.Executar("wait 12");
        Cliente[] fila = Clientes();
        // "#2" picks the second client in hierarchy order.
        Jogo.Executar("click Cliente(Clone)#2");
        Assert.Equal(fila[1], gerador.clienteAtual);
        Assert.True(fila[1].ingredientes.gameObject.activeSelf);
        Assert.False(fila[0].ingredientes.gameObject.activeSelf);
        Assert.Equal(fila[1].problema.text, Achar<Text>("Descricao").text);
    }

    [Fact]
    public void CategoriaMostraSoOSeuPainel()
    {
        Cozinha();
        // No category has been opened yet, so the ingredient is not on screen and nothing reaches
        // the tray.
        Jogo.Executar("drag Inhame Pote");
        Assert.Empty(Textos("Quantidade"));
        Jogo.Executar("click Comidas");
        Assert.NotNull(Jogo.Achar("Inhame"));
        Jogo.Executar("click Enfeites");
        Assert.Null(Jogo.Achar("Inhame"));
        Assert.NotNull(Jogo.Achar("Mel"));
    }

    [Fact]
    public void IngredienteNoPoteVaiParaABandeja()
    {
        Cozinha();
        // AudioSource.Play prints "som: " plus the object's name, so the output is captured to
        // check both sounds. The writer stays in place afterwards.
        StringWriter saida = new StringWriter();
        Console.SetOut(saida);
        Colocar("Comidas", "Inhame");
        Assert.Null(Jogo.Achar("Inhame"));
        Assert.Contains("som: SomPegar", saida.ToString());
        Assert.Contains("som: SomSoltar", saida.ToString());
        Colocar("Comidas", "Pipoca");
        Achar<Ingredientes>("Bandeja").addIngrediente(Achar<Image>("Imagem"), "INHAME", false);
        Jogo.Executar("wait 0.1");
        Assert.Equal(new[] { "2", "7" }, Textos("Quantidade"));
    }

    [Fact]
    public void IngredienteSoltoLongeDoPoteCai()
    {
        Cozinha();
        Jogo.Executar("click Comidas");
        // Ogum is not on the pot's layer, so the dropped copy stays loose and falls under its
        // Rigidbody2D.
        Jogo.Executar("drag Inhame Ogum");
        Assert.Empty(Textos("Quantidade"));
        GameObject caindo = Jogo.Achar("Inhame(Clone)");
        float y = caindo.transform.position.y;
        Jogo.Executar("wait 1");
        Assert.True(caindo.transform.position.y < y);
    }

    [Fact]
    public void MenosTiraUmDaBandeja()
    {
        Cozinha();
        Colocar("Comidas", "Inhame");
        Colocar("Comidas", "Inhame");
        Jogo.Executar("click Menos");
        Assert.Equal(new[] { "1" }, Textos("Quantidade"));
        Jogo.Executar("click Menos");
        Assert.Empty(Textos("Quantidade"));
    }

    [Fact]
    public void OferendaCertaNoLugarCertoVale40()
    {
        ClienteGerador gerador = Cozinha();
        Cliente cliente = gerador.clienteAtual;
        ColocarOferenda(cliente.problema.orixa);
        GameObject pote = Jogo.Achar("Pote");
        Vector3 inicio = pote.transform.position;
        Local lugar = Achar<Local>(orixas[cliente.problema.orixa]);
        // The drag is driven by hand rather than through "drag", so the place's scale can be
        // checked while the pointer rests over it for 0.5 s.
        Player.Pointer<IBeginDragHandler>(pote, inicio, (h, d) => h.OnBeginDrag(d));
        Player.Pointer<IDragHandler>(pote, lugar.transform.position, (h, d) => h.OnDrag(d));
        Player.Run(0.5f);
        Assert.True(lugar.transform.localScale.x > 1.5f);
        Player.Pointer<IEndDragHandler>(pote, lugar.transform.position, (h, d) => h.OnEndDrag(d));
        Jogo.Executar("wait 1");
        Assert.Equal(40, gerador.score.score);
        Assert.True(cliente == null);
        Assert.True((pote.transform.position - inicio).magnitude < 1);
        // With the client gone, a second delivery is expected to leave the score unchanged.
        Jogo.Executar("drag Pote " + orixas[cliente.problema.orixa]);
        Assert.Equal(40, gerador.score.score);
    }

    [Fact]
    public void PoteSemBandejaOuSemLugarSoVolta()
    {
        ClienteGerador gerador = Cozinha();
        Cliente cliente = gerador.clienteAtual;
        Jogo.Executar("drag Pote Ogum");
        Colocar("Comidas", "Inhame");
        // Pontos is not on layer 9, so no place is hit and the pot is expected back at its start
        // of (400, 120).
        Jogo.Executar("drag Pote Pontos");
        Assert.True(cliente != null);
        Assert.True((Jogo.Achar("Pote").transform.position - new Vector3(400, 120, 0)).magnitude < 1);
    }

    [Fact]
    public void LugarErradoCusta5()
    {
        ClienteGerador gerador = Cozinha();
        gerador.score.score = 100;
        ColocarOferenda(gerador.clienteAtual.problema.orixa);
        // The modulo wraps index 2 back to 0, so this always picks a different place.
        Jogo.Executar("drag Pote " + orixas[(gerador.clienteAtual.problema.orixa + 1) % 3]);
        Assert.Equal(95, gerador.score.score);
    }

    [Fact]
    public void OferendaProibidaNoLugarCertoPerde()
    {
        ClienteGerador gerador = Cozinha();
        gerador.score.score = 100;
        gerador.clienteAtual.problema = gerador.problemas[2];
        Colocar("Enfeites", "Mel");
        Jogo.Executar("drag Pote Omolu");
        Assert.Equal(30, gerador.score.score);
    }

    [Fact]
    public void RegrasDaReceita()
    {
        Receita oxum = Jogo.Receita("Canjica", "1", "Mel,Flores", "1,2");
        // 0 marks a match, and names are expected to compare without regard to case. Using 1
        // Flores instead of 2 is expected to cost -1.
        Assert.Equal(0, oxum.compara(Jogo.Receita("canjica", "1", "Mel", "1")));
        Assert.Equal(0, oxum.compara(Jogo.Receita("Canjica", "1", "Flores", "2")));
        Assert.Equal(-1, oxum.compara(Jogo.Receita("Canjica", "1", "Flores", "1")));
        Assert.Equal(-4, oxum.compara(Jogo.Receita("Canjica", "2", "Inhame", "2")));
        Receita omolu = Jogo.Receita("Pipoca", "1", "Mel", "-1");
        Assert.Equal(-9, omolu.compara(Jogo.Receita("Pipoca", "1", "Mel", "1")));
        Assert.Equal(0, omolu.compara(Jogo.Receita("Pipoca", "1")));
    }

    [Fact]
    public void ReceitasLeEMudaUmaQuantidade()
    {
        Cozinha();
        Receitas receitas = Achar<Receitas>("Receitas");
        // The lookup ignores case, and setQuantidade replaces only the second alternative's entry
        // in "1,2". An ingredient missing from the recipe reads as 0.
        Assert.Equal(2, receitas.getQuantidade(1, "flores"));
        receitas.setQuantidade(1, "Flores", 3);
        Assert.Equal("1,3", receitas.receitas[1].ingredientes[1].quantidade);
        Assert.Equal(0, receitas.getQuantidade(0, "Flores"));
    }

    [Fact]
    public void PlacarMudaDeCorENuncaFicaNegativo()
    {
        ClienteGerador gerador = Cozinha();
        Text texto = Achar<Text>("Pontos");
        gerador.score.score = 10;
        // A single Frame lets the score's Update redraw without the extra second that Executar
        // would add.
        Player.Frame();
        Assert.Equal("Score: 10", texto.text);
        Assert.True(texto.color.r < texto.color.g);
        gerador.score.score = -5;
        Player.Frame();
        Assert.Equal("Score: 0", texto.text);
        Assert.True(texto.color.g < texto.color.r);
        Jogo.Executar("wait 1");
        Assert.InRange(texto.color.g, 0.99f, 1f);
    }

    [Fact]
    public void ManualPausaOJogoEMostraUmaPagina()
    {
        ClienteGerador gerador = Cozinha();
        Jogo.Executar("click Manual");
        // With timeScale 0, deltaTime is 0, game time stops and FixedUpdate is skipped, so the
        // 30-second wait must leave the bar and the queue as they were.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "PaginaOgum" }, Player.Objects().Where(g => g.name.StartsWith("Pagina")).Select(g => g.name));
        float barra = gerador.clienteAtual.bar.transform.localScale.x;
        Jogo.Executar("wait 30");
        Assert.Equal(barra, gerador.clienteAtual.bar.transform.localScale.x);
        Assert.Single(Clientes());
        Jogo.Executar("click AbaOxum");
        Assert.Equal(new[] { "Oxum cuida do amor. Oferenda: 1 Canjica, e 1 Mel ou 2 Flores." }, Textos("Pagina"));
        Jogo.Executar("click Manual");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Jogo.Achar("PaginaOxum"));
    }
}
