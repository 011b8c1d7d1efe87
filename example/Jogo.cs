// The host's part, as Unity's would be: builds the menu and kitchen scenes, runs the game,
// turns typed commands into clicks and drags and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the game as a text loop: Main builds the first scene, prints it, then reads commands until
/// input ends. The tests call Iniciar, Executar and Achar directly to drive the same loop.
/// </summary>
public static class Jogo
{
    /// <summary>
    /// The index of each name is shared: it is the Problema.orixa value, the recipe index, the
    /// Local.i of the place and the book page index built in Cozinha.
    /// </summary>
    static string[] orixas = { "Ogum", "Oxum", "Omolu" };

    static void Main()
    {
        // Iniciar has to come first, because the menu objects exist only after the frame it runs
        // has ended.
        Iniciar();
        Tela();
        string linha;
        while ((linha = Console.ReadLine()) != null)
        {
            Executar(linha);
        }
    }

    /// <summary>
    /// timeScale is static and a paused game leaves it at 0, so it is reset here. LoadLevel(0) only
    /// records the index. The Frame call then destroys every root, clears pending invokes and
    /// builds Menu at the end of that frame, so the new scene's Start methods run on the next
    /// frame.
    /// </summary>
    public static void Iniciar()
    {
        Time.timeScale = 1;
        Player.scenes = new Action[] { Menu, Cozinha };
        Application.LoadLevel(0);
        Player.Frame();
    }

    /// <summary>
    /// Accepts "click X", "drag X Y" and "wait S". Names are resolved against what is on screen
    /// before the verb is checked. A command that is understood then runs S seconds of frames, or 1
    /// second for click and drag, and prints the screen. For example, "wait 1" runs about 50 frames
    /// of 0.02 s.
    /// </summary>
    public static void Executar(string linha)
    {
        string[] p = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject a = p.Length > 1 ? Achar(p[1]) : null;
        GameObject b = p.Length > 2 ? Achar(p[2]) : null;
        // TryParse is reached only in the wait branch, because && short-circuits, so click and
        // drag keep this 1.
        float segundos = 1;
        if (p.Length == 2 && p[0] == "click" && a != null)
        {
            Player.Pointer<IPointerClickHandler>(a, a.transform.position, (h, d) => h.OnPointerClick(d));
        }
        else if (p.Length == 3 && p[0] == "drag" && a != null && b != null)
        {
            // Begin happens at the object's own position; the single drag event and the end both
            // happen at b's position.
            Player.Pointer<IBeginDragHandler>(a, a.transform.position, (h, d) => h.OnBeginDrag(d));
            Player.Pointer<IDragHandler>(a, b.transform.position, (h, d) => h.OnDrag(d));
            // Frames run while the pointer rests over b before release, so per-frame code such as
            // a place's highlight can react before OnEndDrag.
            Player.Run(0.2f);
            Player.Pointer<IEndDragHandler>(a, b.transform.position, (h, d) => h.OnEndDrag(d));
        }
        else if (!(p.Length == 2 && p[0] == "wait" && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out segundos)))
        {
            // An unknown verb, a wrong word count, a name not on screen or a bad number all end
            // here, with no frames run and nothing printed.
            Console.WriteLine("não entendi (ou não está na tela): " + linha);
            return;
        }
        Player.Run(segundos);
        Tela();
    }

    /// <summary>
    /// "name#n" picks the n-th on-screen object with that name, 1-based, in depth-first hierarchy
    /// order. "Cliente(Clone)#2" gives the second client. Without '#', n stays 1. Text after '#'
    /// that is not a number gives null. An n of 0 or less skips nothing and returns the first
    /// match.
    /// </summary>
    public static GameObject Achar(string nome)
    {
        string[] p = nome.Split('#');
        int n = 1;
        if (p.Length > 1 && !int.TryParse(p[1], out n))
        {
            return null;
        }
        return NaTela().Where(g => g.name == p[0]).Skip(n - 1).FirstOrDefault();
    }

    /// <summary>
    /// On screen means reached through active parents by Player.Objects, with a world position
    /// inside 0..800 by 0..600, edges included. Templates under the inactive Prefabs root never
    /// appear here.
    /// </summary>
    static GameObject[] NaTela()
    {
        return Player.Objects().Where(g => g.transform.position.x >= 0 && g.transform.position.x <= Screen.width
            && g.transform.position.y >= 0 && g.transform.position.y <= Screen.height).ToArray();
    }

    /// <summary>
    /// Prints only objects that have a Text or an Image: the name, the rounded position, then the
    /// quoted text or the bracketed sprite name. The x scale is added when it differs from 1 by
    /// more than 0.01, for example " x1.5".
    /// </summary>
    static void Tela()
    {
        Console.WriteLine("----");
        foreach (GameObject g in NaTela())
        {
            Text t = g.GetComponent<Text>();
            Image i = g.GetComponent<Image>();
            Vector3 pos = g.transform.position;
            float escala = g.transform.localScale.x;
            if (t != null || i != null)
            {
                Console.WriteLine(g.name + " (" + Math.Round(pos.x) + "," + Math.Round(pos.y) + ") "
                    + (t != null ? "\"" + t.text + "\"" : "[" + i.sprite.name + "]")
                    + (Math.Abs(escala - 1) > 0.01f ? " x" + escala.ToString("0.##", CultureInfo.InvariantCulture) : ""));
            }
        }
    }

    /// <summary>
    /// Every object gets a RectTransform. The position is set after parenting, so x and y are
    /// relative to the parent: Pipoca at 60 inside a panel at 200 sits at world x 260.
    /// </summary>
    static GameObject Novo(string nome, GameObject pai, float x, float y)
    {
        GameObject g = new GameObject(nome, typeof(RectTransform));
        if (pai != null)
        {
            g.transform.SetParent(pai.transform, false);
        }
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Novo<T>(string nome, GameObject pai, float x, float y) where T : Component
    {
        return Novo(nome, pai, x, y).AddComponent<T>();
    }

    static Image Imagem(string nome, GameObject pai, float x, float y, string sprite)
    {
        Image i = Novo<Image>(nome, pai, x, y);
        i.sprite = new Sprite { name = sprite };
        return i;
    }

    static Text Texto(string nome, GameObject pai, float x, float y, string texto)
    {
        Text t = Novo<Text>(nome, pai, x, y);
        t.text = texto;
        return t;
    }

    /// <summary>
    /// A button is a Text that shows its own name. A click calls the public method metodo on
    /// target, passing argumento unless it is null. Callers set target after this returns.
    /// </summary>
    static Button Botao(string nome, GameObject pai, float x, float y, string metodo, object argumento)
    {
        Button b = Texto(nome, pai, x, y, nome).gameObject.AddComponent<Button>();
        b.methodName = metodo;
        b.argument = argumento;
        return b;
    }

    static void Menu()
    {
        Button jogar = Botao("Jogar", Novo("Canvas", null, 0, 0), 400, 300, "Play", null);
        jogar.target = jogar.gameObject.AddComponent<PlayButton>();
    }

    /// <summary>
    /// Templates go under the inactive Prefabs root, so they stay hidden and their components are
    /// never started; Frame starts only components that are active in the hierarchy. Instantiate
    /// places each copy at the root, where it becomes visible.
    /// </summary>
    static void Cozinha()
    {
        GameObject canvas = Novo("Canvas", null, 0, 0);
        GameObject prefabs = Novo("Prefabs", null, 0, 0);
        prefabs.SetActive(false);
        Score score = Texto("Pontos", canvas, 400, 580, "").gameObject.AddComponent<Score>();

        IngredienteTemp linha = Novo<IngredienteTemp>("Ingrediente", prefabs, 0, 0);
        linha.GetComponent<RectTransform>().rect.height = 30;
        linha.image = Imagem("Imagem", linha.gameObject, 0, 0, "");
        linha.text = Texto("Quantidade", linha.gameObject, 30, 0, "");
        // The button's target points into the row template. Instantiate remaps public fields that
        // point inside the copied hierarchy, so each cloned row's button targets its own row.
        Botao("Menos", linha.gameObject, 70, 0, "remove", null).target = linha;

        Cliente cliente = Imagem("Cliente", prefabs, 0, 0, "Cliente").gameObject.AddComponent<Cliente>();
        cliente.GetComponent<RectTransform>().rect.height = 60;
        cliente.face = Imagem("Rosto", cliente.gameObject, 40, 0, "Rosto1");
        // The first face reuses the sprite already shown, so face.sprite is one of the faces.
        cliente.faces = new[] { cliente.face.sprite, new Sprite { name = "Rosto2" }, new Sprite { name = "Rosto3" } };
        cliente.bar = Imagem("Barra", cliente.gameObject, 100, 0, "Barra").gameObject;
        cliente.ingredientes = Novo<Ingredientes>("Bandeja", cliente.gameObject, 0, 0);
        cliente.ingredientes.baseIngrediente = linha;
        cliente.ingredientes.startPos = Novo("Topo", cliente.ingredientes.gameObject, 0, -40).GetComponent<RectTransform>();
        cliente.ingredientes.gameObject.SetActive(false);

        ClienteGerador gerador = Novo<ClienteGerador>("Clientes", canvas, 0, 0);
        gerador.clienteBase = cliente;
        gerador.delay = 8;
        gerador.delayRandom = 3;
        gerador.problemas = new[]
        {
            new Problema { orixa = 0, text = "Estou sem trabalho, meus caminhos estao fechados.", speed = 0.02f },
            new Problema { orixa = 1, text = "Quero encontrar um grande amor.", speed = 0.02f },
            new Problema { orixa = 2, text = "Minha familia esta doente.", speed = 0.02f }
        };
        // The test ClientesChegamUmSobOutroAteTres expects clients stacked at y 540, 480 and 420
        // from this point, one client height of 60 apart.
        gerador.startPos = Novo("Fila", canvas, 40, 540).GetComponent<RectTransform>();
        gerador.score = score;
        gerador.descricaoText = Texto("Descricao", Novo("Painel", canvas, 400, 540), 0, 0, "");
        gerador.ingredientesPos = Novo("Mesa", canvas, 650, 540);

        AudioSource pegar = Novo<AudioSource>("SomPegar", canvas, 0, 0);
        AudioSource soltar = Novo<AudioSource>("SomSoltar", canvas, 0, 0);
        // In each array the first entry is the button label and the rest are its ingredients.
        // Buttons sit at y 300 and 250. Both panels occupy the same spot at (200, 250).
        string[][] categorias = { new[] { "Comidas", "Inhame", "Pipoca", "Canjica" }, new[] { "Enfeites", "Mel", "Dende", "Flores" } };
        CategoriaBotao[] botoes = new CategoriaBotao[categorias.Length];
        for (int c = 0; c < categorias.Length; c++)
        {
            botoes[c] = Texto(categorias[c][0], canvas, 60, 300 - 50 * c, categorias[c][0]).gameObject.AddComponent<CategoriaBotao>();
            botoes[c].area = Novo<Fade>("Painel" + categorias[c][0], canvas, 200, 250);
            for (int i = 1; i < categorias[c].Length; i++)
            {
                string nome = categorias[c][i];
                // The visible icon and its drag template share a name. The template sits in the
                // hidden Prefabs root, so Achar only ever finds the icon, and a dragged copy shows
                // up as "Inhame(Clone)".
                Drag d = Imagem(nome, botoes[c].area.gameObject, 60 * i - 60, 0, nome).gameObject.AddComponent<Drag>();
                d.image = Imagem(nome, prefabs, 0, 0, nome).gameObject;
                d.image.AddComponent<CircleCollider2D>().radius = 20;
                d.dragArea = canvas;
                d.labelBase = Texto("Rotulo", prefabs, 0, 0, nome).gameObject;
                d.pegar = pegar;
                d.soltar = soltar;
                d.area = botoes[c].area;
                // Bit 8 matches the Pote's layer 8, just as lugaresLayers bit 9 matches the
                // places' layer 9. OverlapCircle tests layerMask & 1 << layer.
                d.poteLayer = new LayerMask { value = 1 << 8 };
                d.clientes = gerador;
                d.nome = nome;
                d.isPack = nome == "Pipoca";
            }
        }
        foreach (CategoriaBotao b in botoes)
        {
            // Each button gets the panels of every other category, compared by reference.
            b.outros = botoes.Where(o => o != b).Select(o => o.area).ToArray();
        }

        Receitas receitas = Novo<Receitas>("Receitas", canvas, 0, 0);
        // Each recipe's index matches an orixa index. "Mel,Flores" with "1,2" pairs alternatives
        // by position, and "-1" marks a forbidden ingredient. RegrasDaReceita expects Mel in
        // Omolu's recipe to score -9.
        receitas.receitas = new[]
        {
            Receita("Inhame", "1", "Dende", "1"),
            Receita("Canjica", "1", "Mel,Flores", "1,2"),
            Receita("Pipoca", "1", "Dende", "1", "Mel", "-1")
        };
        for (int i = 0; i < orixas.Length; i++)
        {
            // Places are at x 500, 620 and 740, y 300, with a radius of 40 on layer 9.
            Local l = Imagem(orixas[i], canvas, 500 + 120 * i, 300, orixas[i]).gameObject.AddComponent<Local>();
            l.i = i;
            l.gameObject.layer = 9;
            l.gameObject.AddComponent<CircleCollider2D>().radius = 40;
        }
        PoteDrag pote = Imagem("Pote", canvas, 400, 120, "Pote").gameObject.AddComponent<PoteDrag>();
        pote.gameObject.layer = 8;
        pote.gameObject.AddComponent<CircleCollider2D>().radius = 40;
        pote.lugaresLayers = new LayerMask { value = 1 << 9 };
        pote.receitas = receitas;
        pote.score = score;
        pote.clientes = gerador;
        pote.despacho = Novo<AudioSource>("SomDespacho", canvas, 0, 0);

        // All pages sit at the book's origin. The tabs land at x 280, 400 and 520, y 450, and each
        // tab calls set with its boxed index.
        BookToogle livro = Novo<BookToogle>("Livro", canvas, 400, 300);
        string[] paginas =
        {
            "Ogum abre os caminhos do trabalho. Oferenda: 1 Inhame e 1 Dende.",
            "Oxum cuida do amor. Oferenda: 1 Canjica, e 1 Mel ou 2 Flores.",
            "Omolu cuida da saude. Oferenda: 1 pacote de Pipoca e 1 Dende. Nunca Mel!"
        };
        livro.texts = new GameObject[orixas.Length];
        for (int i = 0; i < orixas.Length; i++)
        {
            livro.texts[i] = Texto("Pagina" + orixas[i], livro.gameObject, 0, 0, paginas[i]).gameObject;
            Botao("Aba" + orixas[i], livro.gameObject, 120 * i - 120, 150, "set", i).target = livro;
        }
        Button manual = Botao("Manual", canvas, 740, 40, "Click", null);
        manual.target = manual.gameObject.AddComponent<OnClick>();
        ((OnClick)manual.target).Livro = livro.gameObject;
    }

    /// <summary>
    /// Reads arguments in name and quantity pairs. An odd trailing name is dropped because Length /
    /// 2 rounds down. Passing ("Pipoca", "1", "Dende", "1", "Mel", "-1") gives three ingredients.
    /// </summary>
    public static Receita Receita(params string[] nomesEQuantidades)
    {
        Receita r = new Receita();
        r.ingredientes = new Ingrediente[nomesEQuantidades.Length / 2];
        for (int i = 0; i < r.ingredientes.Length; i++)
        {
            r.ingredientes[i] = new Ingrediente { nome = nomesEQuantidades[2 * i], quantidade = nomesEQuantidades[2 * i + 1] };
        }
        return r;
    }
}
