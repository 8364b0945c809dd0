// Stand-in for the game engine (UnityEngine), which is not on this machine: the frame loop that
// runs the scripts, their coroutines and trigger messages, and the loading of scenes from plain
// text files (the engine's own scene files are not part of this project).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What a host calls to load scenes, run frames and give input.</summary>
    public static class Motor
    {
        public const float Passo = 0.02f;

        /// <summary>The folder of scene files, each named after its scene (any extension).</summary>
        public static string PastaCenas = "scenes";

        /// <summary>Where Debug.Log, sounds and level loads are printed.</summary>
        public static Action<string> Saida = Console.WriteLine;

        /// <summary>What the last frame drew, and the gizmo lines it drew.</summary>
        public static List<Desenho> Desenhos = new List<Desenho>();
        public static List<string> Linhas = new List<string>();

        internal static int quadro;
        internal static string tecla, digitado, cenaPedida;
        internal static int botao = -1;
        internal static Vector2? clique;
        internal static List<GameObject> objetos = new List<GameObject>();
        internal static List<MonoBehaviour> comportamentos = new List<MonoBehaviour>();
        internal static List<Object> aDestruir = new List<Object>();
        static List<Rotina> rotinas = new List<Rotina>();
        static HashSet<(Collider, Collider)> contatos = new HashSet<(Collider, Collider)>();

        class Rotina
        {
            public MonoBehaviour dono;
            public IEnumerator passos;
            public int quadro;
        }

        public static void Escrever(string texto) => Saida(texto);

        public static IEnumerable<GameObject> Objetos() => objetos;

        public static IEnumerable<string> Componentes(GameObject go) => go.componentes.Select(c => c.GetType().Name);

        /// <summary>Runs one frame, with a key, a click or typed text given for this frame only.</summary>
        public static void Quadro(string tecla = null, Vector2? clique = null, string digitado = null)
        {
            if (cenaPedida != null) Carregar();
            Motor.tecla = tecla;
            Motor.clique = clique;
            botao = clique.HasValue ? 0 : -1;
            Motor.digitado = digitado;

            for (List<MonoBehaviour> novos; (novos = Vivos().Where(m => !m.iniciado).ToList()).Count > 0;)
                foreach (MonoBehaviour m in novos)
                {
                    m.iniciado = true;
                    Mandar(m, "Start");
                }
            Gatilhos();
            Mandar("Update");
            foreach (Rotina r in rotinas.ToArray()) Avancar(r);
            Mandar("LateUpdate");
            Desenhos = new List<Desenho>();
            foreach (MonoBehaviour m in Vivos().Where(m => m.iniciado).ToArray())
            {
                GUI.color = Color.white;
                Mandar(m, "OnGUI");
            }
            Linhas = new List<string>();
            Mandar("OnDrawGizmos");
            Destruir();
            Motor.tecla = Motor.digitado = null;
            Motor.clique = null;
            botao = -1;
            quadro++;
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Esperar(float segundos)
        {
            for (int i = (int)Math.Round(segundos / Passo); i > 0; i--) Quadro();
        }

        static IEnumerable<MonoBehaviour> Vivos() =>
            comportamentos.Where(m => m.enabled && m.gameObject.activeInHierarchy);

        static void Mandar(string metodo)
        {
            foreach (MonoBehaviour m in Vivos().Where(m => m.iniciado).ToArray()) Mandar(m, metodo);
        }

        static void Mandar(MonoBehaviour m, string metodo, object arg = null)
        {
            MethodInfo mi = m.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (mi != null) Chamar(m, mi, arg == null ? null : new[] { arg });
        }

        /// <summary>Calls a script's method, starting a coroutine when it returns one; an error is printed, as the engine logs it.</summary>
        internal static void Chamar(MonoBehaviour m, MethodInfo mi, object[] args)
        {
            try
            {
                if (mi.Invoke(m, args) is IEnumerator rotina) IniciarRotina(m, rotina);
            }
            catch (TargetInvocationException e)
            {
                Escrever("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + m.GetType().Name + "." + mi.Name);
            }
        }

        internal static void IniciarRotina(MonoBehaviour dono, IEnumerator passos)
        {
            Rotina r = new Rotina { dono = dono, passos = passos, quadro = -1 };
            rotinas.Add(r);
            Avancar(r);
        }

        /// <summary>Takes the routine's next step when what it waits for is over.</summary>
        static void Avancar(Rotina r)
        {
            if (r.dono.destruido) { rotinas.Remove(r); return; }
            if (r.quadro == quadro) return;
            object espera = r.passos.Current;
            if (r.quadro >= 0 && espera is WaitForSeconds w && Time.time < r.quadro * Passo + w.segundos - 1e-4f) return;
            if (espera is WWW pedido) pedido.Esperar();
            try
            {
                if (!r.passos.MoveNext()) rotinas.Remove(r);
            }
            catch (Exception e)
            {
                rotinas.Remove(r);
                Escrever("error: " + e.GetType().Name + ": " + e.Message + " in " + r.dono.GetType().Name);
            }
            r.quadro = quadro;
        }

        internal static IEnumerable<Collider> Colisores() =>
            Objetos().Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<Collider>());

        /// <summary>
        /// OnTriggerEnter/OnTriggerExit to both objects when a trigger and a collider whose object has
        /// a Rigidbody start or stop overlapping.
        /// </summary>
        static void Gatilhos()
        {
            Collider[] todos = Colisores().ToArray();
            HashSet<(Collider, Collider)> agora = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < todos.Length; i++)
                for (int j = i + 1; j < todos.Length; j++)
                {
                    Collider a = todos[i], b = todos[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.gameObject.GetComponent(typeof(Rigidbody)) || b.gameObject.GetComponent(typeof(Rigidbody)))
                        && a.Sobrepoe(b))
                        agora.Add((a, b));
                }
            foreach ((Collider a, Collider b) in agora.Except(contatos).ToList()) Avisar("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in contatos.Except(agora).ToList())
                if (a && b) Avisar("OnTriggerExit", a, b);
            contatos = agora;
        }

        static void Avisar(string metodo, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.gameObject.componentes.OfType<MonoBehaviour>().ToArray()) Mandar(m, metodo, b);
            foreach (MonoBehaviour m in b.gameObject.componentes.OfType<MonoBehaviour>().ToArray()) Mandar(m, metodo, a);
        }

        static void Destruir()
        {
            foreach (Object o in aDestruir.ToArray())
            {
                if (o is Component c)
                {
                    c.destruido = true;
                    c.gameObject.componentes.Remove(c);
                }
                else if (o is GameObject go) Apagar(go);
            }
            aDestruir.Clear();
            objetos.RemoveAll(o => o.destruido);
            comportamentos.RemoveAll(m => m.destruido);
        }

        static void Apagar(GameObject go)
        {
            go.destruido = true;
            foreach (Component c in go.componentes) c.destruido = true;
            foreach (Transform filho in go.transform.filhos.ToArray()) Apagar(filho.gameObject);
            go.transform.parent = null;
        }

        /// <summary>
        /// Loads the asked scene in place of the old one. Its file is found ignoring case and
        /// loadedLevelName is the file's own name; a scene with no file loads empty.
        /// </summary>
        static void Carregar()
        {
            string nome = cenaPedida;
            cenaPedida = null;
            foreach (GameObject go in objetos) Apagar(go);
            objetos.Clear();
            comportamentos.Clear();
            rotinas.Clear();
            contatos.Clear();
            aDestruir.Clear();
            string arquivo = Directory.Exists(PastaCenas)
                ? Directory.GetFiles(PastaCenas).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), nome, StringComparison.OrdinalIgnoreCase))
                : null;
            Application.loadedLevelName = arquivo == null ? nome : Path.GetFileNameWithoutExtension(arquivo);
            if (arquivo != null) LerCena(File.ReadAllLines(arquivo));
            Escrever("loaded: " + Application.loadedLevelName);
        }

        /// <summary>
        /// One object a line ("Name key=value ..."; keys tag, position, scale, parent, active), its
        /// components on the indented lines under it ("Type field=value ...").
        /// </summary>
        static void LerCena(string[] linhas)
        {
            List<(GameObject, string[], List<string[]>)> lidos = new List<(GameObject, string[], List<string[]>)>();
            foreach (string linha in linhas)
            {
                if (linha.Trim() == "" || linha.TrimStart().StartsWith("#")) continue;
                string[] partes = linha.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (char.IsWhiteSpace(linha[0])) lidos[lidos.Count - 1].Item3.Add(partes);
                else lidos.Add((new GameObject(partes[0]), partes, new List<string[]>()));
            }
            foreach ((GameObject go, string[] chaves, List<string[]> componentes) in lidos)
            {
                foreach (string chave in chaves.Skip(1))
                {
                    string[] kv = chave.Split('=', 2);
                    switch (kv[0])
                    {
                        case "tag": go.tag = kv[1]; break;
                        case "parent": go.transform.parent = ((GameObject)Converter(kv[1], typeof(GameObject))).transform; break;
                        case "position": go.transform.localPosition = (Vector3)Converter(kv[1], typeof(Vector3)); break;
                        case "scale": go.transform.localScale = (Vector3)Converter(kv[1], typeof(Vector3)); break;
                        case "active": go.active = bool.Parse(kv[1]); break;
                    }
                }
                foreach (string[] partes in componentes)
                {
                    Type tipo = Tipo(partes[0]) ?? throw new InvalidDataException("no component type " + partes[0]);
                    Component c = go.AddComponent(tipo);
                    foreach (string[] kv in partes.Skip(1).Select(p => p.Split('=', 2)))
                    {
                        FieldInfo f = tipo.GetField(kv[0]);
                        if (f != null) f.SetValue(c, Converter(kv[1], f.FieldType));
                        else tipo.GetProperty(kv[0]).SetValue(c, Converter(kv[1], tipo.GetProperty(kv[0]).PropertyType));
                    }
                }
            }
        }

        static Type Tipo(string nome) =>
            typeof(GameObject).Assembly.GetType("UnityEngine." + nome) ?? typeof(GameObject).Assembly.GetType(nome)
            ?? Assembly.Load("Assembly-CSharp").GetType(nome);

        /// <summary>
        /// A value from the scene text or the host: numbers, true/false, enum names, x,y,z vectors, an
        /// object's name for GameObject and Transform, ';' between array items.
        /// </summary>
        internal static object Converter(object valor, Type tipo)
        {
            if (valor is not string texto || tipo == typeof(string) || tipo == typeof(object)) return Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
            if (tipo.IsArray)
            {
                string[] itens = texto.Split(';', StringSplitOptions.RemoveEmptyEntries);
                Array lista = Array.CreateInstance(tipo.GetElementType(), itens.Length);
                for (int i = 0; i < itens.Length; i++) lista.SetValue(Converter(itens[i], tipo.GetElementType()), i);
                return lista;
            }
            if (tipo.IsEnum) return Enum.Parse(tipo, texto);
            if (tipo == typeof(Vector3))
            {
                float[] n = texto.Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(n[0], n[1], n[2]);
            }
            if (tipo == typeof(GameObject) || tipo == typeof(Transform))
            {
                GameObject go = Objetos().FirstOrDefault(o => o.name == texto) ?? throw new InvalidDataException("no object " + texto);
                return tipo == typeof(GameObject) ? go : go.transform;
            }
            return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
        }
    }
}
