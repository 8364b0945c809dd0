using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes through the engine stand-in with fresh saved progress, as the example host does.</summary>
static class Apoio
{
    public static readonly string Cenas = Path.Combine(Raiz(), "example", "scenes");
    public static readonly List<string> Saida = new List<string>();

    static string Raiz()
    {
        DirectoryInfo d = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(d.FullName, "example"))) d = d.Parent;
        return d.FullName;
    }

    /// <summary>Loads a scene with new progress holding the given prefs ("key", int|float|string).</summary>
    public static void Abrir(string cena, string pasta = null, params object[] prefs)
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n);
            else if (prefs[i + 1] is float f) PlayerPrefs.SetFloat((string)prefs[i], f);
            else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
        }
        Motor.PastaCenas = pasta ?? Cenas;
        Motor.Saida = Saida.Add;
        Saida.Clear();
        Application.LoadLevel(cena);
        Motor.Quadro();
    }

    /// <summary>
    /// Loads a level made of the objects Jogo looks up, the ball on N1 and the given objects, then
    /// waits for its intro to end so that keys count.
    /// </summary>
    public static void Nivel(string objetos, string cena = "cenario1")
    {
        string pasta = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(pasta, cena + ".txt"), @"
Camera tag=MainCamera
  Camera
  Jogo level=1
CameraVoadora
  Camera
MusicManager_Old
Sombra
lightExplode
  Light
Player tag=Player position=0,0.5,0 scale=0.6,0.6,0.6
  SphereCollider
  Rigidbody
  AudioSource
  MeshRenderer
  Player Destino=N1
" + objetos);
        Abrir(cena, pasta);
        Motor.Esperar(9.5f);
    }

    /// <summary>A node: a trigger box with a Conector, and the Conector's fields if given.</summary>
    public static string No(string nome, float x, float z, string campos = "") =>
        $"{nome} position={x},0.5,{z}\n  BoxCollider isTrigger=true\n  MeshRenderer\n  Conector {campos}\n";

    /// <summary>The diamond on a node's spot, with its inactive particle.</summary>
    public static string Diamante(float x, float z) =>
        $"Particula active=false\nLosango position={x},0.5,{z} scale=0.5,0.5,0.5\n  BoxCollider isTrigger=true\n  losango Particula=Particula\n";

    public static void Tecla(string tecla, float depois = 1)
    {
        Motor.Quadro(tecla: tecla);
        Motor.Esperar(depois);
    }

    public static void Clicar(float x, float y) => Motor.Quadro(clique: new Vector2(x, y));

    public static Vector3 Posicao(string nome) => GameObject.Find(nome).transform.position;

    public static T Componente<T>(string nome) where T : Component => (T)GameObject.Find(nome).GetComponent(typeof(T));

    public static string[] Textos() => Motor.Desenhos.Where(d => d.texto != null).Select(d => d.texto).ToArray();

    public static bool Ha(string tipo, string textura) => Motor.Desenhos.Any(d => d.tipo == tipo && d.textura == textura);
}
