// Stand-in for the game engine (UnityEngine), which is not on this machine: the object model.
// Only the members that the scripts in src/ call, behaving as the engine does for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destruido;

        /// <summary>False for null and for an object already destroyed, as in the engine.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destruido;

        /// <summary>Destroys a GameObject or a component at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o is not null) Motor.aDestruir.Add(o);
        }

        public static void DestroyObject(Object o) => Destroy(o);

        /// <summary>Copies a GameObject, its components and children, named "name(Clone)".</summary>
        public static Object Instantiate(Object original)
        {
            GameObject copia = ((GameObject)original).Copiar(null);
            copia.name = original.name + "(Clone)";
            return copia;
        }

        /// <summary>Every component of the type on active objects, as an array of that type.</summary>
        public static Object[] FindSceneObjectsOfType(Type tipo)
        {
            List<Component> achados = new List<Component>();
            foreach (GameObject go in Motor.objetos)
                if (go.activeInHierarchy)
                    foreach (Component c in go.componentes)
                        if (tipo.IsInstanceOfType(c)) achados.Add(c);
            Array lista = Array.CreateInstance(tipo, achados.Count);
            for (int i = 0; i < achados.Count; i++) lista.SetValue(achados[i], i);
            return (Object[])lista;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool ativo = true;
        internal readonly List<Component> componentes = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Motor.objetos.Add(this);
        }

        public bool active { get => ativo; set => ativo = value; }
        public bool activeInHierarchy => ativo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;
        public Camera camera => (Camera)GetComponent(typeof(Camera));
        public Light light => (Light)GetComponent(typeof(Light));
        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

        public static GameObject Find(string name) =>
            Motor.objetos.Find(go => go.name == name && go.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Motor.objetos.Find(go => go.tag == tag && go.activeInHierarchy);

        /// <summary>
        /// Adds a component. Like the engine's serializer, public GUIStyle and array fields left null
        /// get a new empty value.
        /// </summary>
        public Component AddComponent(Type tipo)
        {
            Component c = (Component)Activator.CreateInstance(tipo);
            c.gameObject = this;
            foreach (FieldInfo f in tipo.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            componentes.Add(c);
            if (c is MonoBehaviour m) Motor.comportamentos.Add(m);
            return c;
        }

        public Component GetComponent(Type tipo) => componentes.Find(c => tipo.IsInstanceOfType(c));

        public Component GetComponent(string tipo) => componentes.Find(c => c.GetType().Name == tipo);

        /// <summary>
        /// Calls the named method, private ones too, on every script of this object; a method that
        /// returns IEnumerator is started as a coroutine.
        /// </summary>
        public void SendMessage(string metodo, object valor = null, SendMessageOptions opcoes = SendMessageOptions.RequireReceiver)
        {
            bool recebido = false;
            foreach (Component c in componentes.ToArray())
            {
                if (c is not MonoBehaviour m) continue;
                foreach (MethodInfo mi in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (mi.Name != metodo || mi.GetParameters().Length != (valor == null ? 0 : 1)) continue;
                    object[] args = valor == null ? null : new[] { Motor.Converter(valor, mi.GetParameters()[0].ParameterType) };
                    Motor.Chamar(m, mi, args);
                    recebido = true;
                    break;
                }
            }
            if (!recebido && opcoes == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + metodo + " has no receiver!");
        }

        public void SendMessage(string metodo, SendMessageOptions opcoes) => SendMessage(metodo, null, opcoes);

        internal GameObject Copiar(Transform pai)
        {
            GameObject copia = new GameObject(name) { tag = tag, ativo = ativo };
            copia.transform.localPosition = transform.localPosition;
            copia.transform.localScale = transform.localScale;
            copia.transform.rotation = transform.rotation;
            copia.transform.parent = pai;
            foreach (Component c in componentes)
            {
                if (c is Transform) continue;
                Component nova = (Component)c.Clonar();
                nova.gameObject = copia;
                copia.componentes.Add(nova);
                if (nova is MonoBehaviour m) { m.iniciado = false; Motor.comportamentos.Add(m); }
            }
            foreach (Transform filho in transform.filhos.ToArray()) filho.gameObject.Copiar(copia.transform);
            return copia;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Camera camera => gameObject.camera;
        public AudioSource audio => gameObject.audio;
        public Component GetComponent(Type tipo) => gameObject.GetComponent(tipo);
        internal object Clonar() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        /// <summary>Runs the routine's first step at once, the rest in later frames.</summary>
        public void StartCoroutine(IEnumerator rotina) => Motor.IniciarRotina(this, rotina);
    }

    /// <summary>
    /// Position relative to the parent (parents move their children; parent rotation and scale are
    /// not applied), scale and rotation.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        Transform pai;
        internal readonly List<Transform> filhos = new List<Transform>();

        public Transform parent
        {
            get => pai;
            set
            {
                pai?.filhos.Remove(this);
                pai = value;
                pai?.filhos.Add(this);
            }
        }

        public Vector3 position
        {
            get => pai == null ? localPosition : pai.position + localPosition;
            set => localPosition = pai == null ? value : value - pai.position;
        }

        public Transform Find(string name) => filhos.Find(f => f.name == name);

        public void LookAt(Vector3 alvo)
        {
            if (alvo - position != Vector3.zero) rotation = Quaternion.LookRotation(alvo - position);
        }

        /// <summary>The old two-argument form: turns about an axis through the object, in radians.</summary>
        public void RotateAround(Vector3 eixo, float angulo) =>
            rotation = Quaternion.AngleAxis(angulo * Mathf.Rad2Deg, eixo) * rotation;
    }
}
