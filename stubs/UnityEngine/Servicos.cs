// Stand-in for the game engine (UnityEngine), which is not on this machine: time, input, log,
// scenes, resources, saved preferences and web requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => Motor.quadro * Motor.Passo;
        public static float deltaTime => Motor.Passo;
    }

    /// <summary>Keys and clicks the host gives, each true only in the frame it is given.</summary>
    public static class Input
    {
        public static bool GetKeyDown(string name) => Motor.tecla == name;
        public static bool anyKeyDown => Motor.tecla != null || Motor.botao >= 0;
        public static bool GetMouseButtonDown(int button) => Motor.botao == button;
    }

    public static class Debug
    {
        public static void Log(object message) => Motor.Escrever(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads the scene when the frame ends.</summary>
        public static void LoadLevel(string name) => Motor.cenaPedida = name;
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    public static class Resources
    {
        /// <summary>The folder Resources/ nearest above the program, or above the working folder.</summary>
        internal static readonly string Pasta = Procurar(AppContext.BaseDirectory) ?? Procurar(Directory.GetCurrentDirectory());

        static string Procurar(string de)
        {
            for (DirectoryInfo d = new DirectoryInfo(de); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
            return null;
        }

        /// <summary>Resources/path.* : a PNG gives a Texture2D of its size, a WAV an AudioClip, a font file a Font.</summary>
        public static Object Load(string path, Type systemTypeInstance = null)
        {
            string pasta = Path.Combine(Pasta ?? "Resources", Path.GetDirectoryName(path));
            string arquivo = Directory.Exists(pasta) ? Directory.GetFiles(pasta, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (arquivo == null) return null;
            Object recurso;
            switch (Path.GetExtension(arquivo).ToLowerInvariant())
            {
                case ".png":
                    byte[] cabecalho = File.ReadAllBytes(arquivo);
                    recurso = new Texture2D(LerInteiro(cabecalho, 16), LerInteiro(cabecalho, 20));
                    break;
                case ".wav": recurso = new AudioClip(); break;
                case ".ttf": case ".otf": recurso = new Font(); break;
                default: return null;
            }
            recurso.name = Path.GetFileName(path);
            return systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(recurso) ? recurso : null;
        }

        static int LerInteiro(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }

    /// <summary>Saved progress, kept in a file so that it lasts between runs.</summary>
    public static class PlayerPrefs
    {
        static string arquivo = "playerprefs.txt";
        static Dictionary<string, object> valores;

        /// <summary>The file the preferences are kept in; setting it reads that file.</summary>
        public static string FilePath
        {
            get => arquivo;
            set { arquivo = value; valores = null; }
        }

        static Dictionary<string, object> Valores()
        {
            if (valores != null) return valores;
            valores = new Dictionary<string, object>();
            if (File.Exists(arquivo))
                foreach (string linha in File.ReadAllLines(arquivo))
                {
                    string[] p = linha.Split('\t', 3);
                    valores[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                        : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                }
            return valores;
        }

        static void Gravar(string chave, object valor)
        {
            Valores()[chave] = valor;
            Salvar();
        }

        static void Salvar() => File.WriteAllLines(arquivo, valores.Select(v =>
            v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));

        /// <summary>Every saved key with its value, for the host to print.</summary>
        public static IEnumerable<string> Listar() => Valores().Select(v => v.Key + " = " + Convert.ToString(v.Value, CultureInfo.InvariantCulture));

        public static bool HasKey(string key) => Valores().ContainsKey(key);
        public static int GetInt(string key) => Valores().TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Valores().TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => Valores().TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Gravar(key, value);
        public static void SetFloat(string key, float value) => Gravar(key, value);
        public static void SetString(string key, string value) => Gravar(key, value);

        public static void DeleteAll()
        {
            Valores().Clear();
            Salvar();
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => campos.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>
    /// A real HTTP request (a form is posted url-encoded). It takes the standard proxy setting, so
    /// http_proxy can point the code's address at another server.
    /// </summary>
    public class WWW
    {
        readonly Task<string> pedido;
        string falha;

        public WWW(string url) { pedido = Pedir(c => c.GetAsync(url)); }

        public WWW(string url, WWWForm form) { pedido = Pedir(c => c.PostAsync(url, new FormUrlEncodedContent(form.campos))); }

        /// <summary>A client of its own, so that it takes the proxy setting in force now.</summary>
        async Task<string> Pedir(Func<HttpClient, Task<HttpResponseMessage>> enviar)
        {
            try
            {
                using HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
                using HttpResponseMessage resposta = await enviar(cliente);
                string corpo = await resposta.Content.ReadAsStringAsync();
                if (!resposta.IsSuccessStatusCode) falha = (int)resposta.StatusCode + " " + resposta.ReasonPhrase;
                return corpo;
            }
            catch (Exception e)
            {
                falha = e.Message;
                return "";
            }
        }

        public bool isDone => pedido.IsCompleted;

        /// <summary>Waits for the reply; the frame loop calls it for a routine that yields this request.</summary>
        internal void Esperar() => pedido.Wait();

        public string text => isDone ? pedido.Result : "";
        public string error => isDone ? falha : null;
    }
}
