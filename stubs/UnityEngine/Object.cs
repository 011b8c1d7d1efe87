// A stand-in for the Unity engine: its objects, components and the player loop that a host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Destroyed()
        {
            return destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool semA = (object)a == null || a.Destroyed();
            bool semB = (object)b == null || b.Destroyed();
            return semA || semB ? semA && semB : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Only public instance fields are copied, with references remapped into the copy. Unity
        /// instead copies serialized fields, including private ones marked SerializeField.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copias = new Dictionary<Object, Object>();
            GameObject g = original as GameObject ?? ((Component)(Object)original).gameObject;
            Copiar(g, null, copias).name = g.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> par in copias.Where(p => p.Key is Component))
            {
                foreach (FieldInfo f in par.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object valor = f.GetValue(par.Key);
                    f.SetValue(par.Value, valor is Object o && copias.ContainsKey(o) ? copias[o] : valor);
                }
            }
            return (T)copias[original];
        }

        static GameObject Copiar(GameObject g, Transform pai, Dictionary<Object, Object> copias)
        {
            GameObject c = new GameObject(g.name, g.components.Select(x => x.GetType()).ToArray());
            c.layer = g.layer;
            c.SetActive(g.activeSelf);
            if (pai != null)
            {
                c.transform.SetParent(pai, false);
            }
            copias[g] = c;
            for (int i = 0; i < g.components.Count; i++)
            {
                copias[g.components[i]] = c.components[i];
            }
            foreach (Transform t in g.transform.filhos)
            {
                Copiar(t.gameObject, c.transform, copias);
            }
            return c;
        }

        /// <summary>
        /// Only GameObjects are accepted: a component throws InvalidCastException here, while Unity
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Player.destruir.Add((GameObject)obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
            Player.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal override bool Destroyed()
        {
            return destroyed || (transform.parent != null && transform.parent.gameObject.Destroyed());
        }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }

        internal override bool Destroyed()
        {
            return gameObject.Destroyed();
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            Player.invocacoes.Add(Tuple.Create(this, methodName, Player.tempo + time));
        }

        public bool IsInvoking(string methodName)
        {
            return Player.invocacoes.Any(i => i.Item1 == this && i.Item2 == methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        Transform pai;
        internal List<Transform> filhos = new List<Transform>();

        public Transform parent { get { return pai; } }

        /// <summary>
        /// Adds only the parent's position and ignores parent rotation and scale, unlike Unity's
        /// world position.
        /// </summary>
        public Vector3 position
        {
            get { return pai == null ? localPosition : pai.position + localPosition; }
            set { localPosition = pai == null ? value : value - pai.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 antes = position;
            if (pai == null)
            {
                Player.roots.Remove(gameObject);
            }
            else
            {
                pai.filhos.Remove(this);
            }
            pai = p;
            if (p == null)
            {
                Player.roots.Add(gameObject);
            }
            else
            {
                p.filhos.Add(this);
            }
            if (worldPositionStays)
            {
                position = antes;
            }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Prints the object's name where Unity would play the clip.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("som: " + gameObject.name);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            Player.cena = index;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Player
    {
        public static Action[] scenes;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> destruir = new List<GameObject>();
        internal static List<Tuple<MonoBehaviour, string, float>> invocacoes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static int cena = -1;
        internal static float tempo;

        public static List<GameObject> Objects()
        {
            List<GameObject> lista = new List<GameObject>();
            Juntar(roots, lista);
            return lista;
        }

        static void Juntar(IEnumerable<GameObject> gs, List<GameObject> lista)
        {
            foreach (GameObject g in gs.Where(g => g.activeSelf))
            {
                lista.Add(g);
                Juntar(g.transform.filhos.Select(t => t.gameObject), lista);
            }
        }

        public static void Frame()
        {
            List<Component> todos = Objects().SelectMany(g => g.components).ToList();
            foreach (Component c in todos.Where(c => !c.started && c.gameObject.activeInHierarchy))
            {
                c.started = true;
                Chamar(c, "Start");
            }
            if (Time.timeScale > 0)
            {
                todos.ForEach(c => Chamar(c, "FixedUpdate"));
            }
            // Every frame counts as exactly 0.02 s of scaled time, and FixedUpdate runs once per
            // frame. Unity measures real frame time and runs FixedUpdate on its own fixed step.
            Time.deltaTime = 0.02f * Time.timeScale;
            tempo += Time.deltaTime;
            todos.ForEach(c => Chamar(c, "Update"));
            foreach (Tuple<MonoBehaviour, string, float> i in invocacoes.Where(i => i.Item3 <= tempo).ToList())
            {
                invocacoes.Remove(i);
                if (i.Item1 != null)
                {
                    Chamar(i.Item1, i.Item2);
                }
            }
            foreach (GameObject g in destruir)
            {
                g.transform.SetParent(null, false);
                roots.Remove(g);
                g.destroyed = true;
            }
            destruir.Clear();
            if (cena >= 0)
            {
                roots.ForEach(g => g.destroyed = true);
                roots.Clear();
                invocacoes.Clear();
                scenes[cena]();
                cena = -1;
            }
        }

        static void Chamar(Component c, string metodo)
        {
            MethodInfo m = c.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && c.started && c.gameObject.activeInHierarchy)
            {
                m.Invoke(c, null);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 0.02f)
            {
                Frame();
            }
        }

        public static void Pointer<T>(GameObject g, Vector2 position, Action<T, PointerEventData> evento)
        {
            Input.mousePosition = position;
            PointerEventData dados = new PointerEventData { position = position };
            foreach (T h in g.components.OfType<T>().ToList())
            {
                evento(h, dados);
            }
        }
    }
}
