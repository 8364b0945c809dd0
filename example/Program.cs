// Example host: loads a scene through the engine stand-in, runs frames of 0.02 s and takes one
// command a line on standard input (see README; " #" starts a comment). Debug.Log, sounds and
// level loads print as they happen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

string cena = "LevelMenu";
Motor.PastaCenas = "example/scenes";
// "--scenes" takes the next argument as the scene folder. Any other argument names the scene, and
// when several are given the last one wins.
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--scenes") Motor.PastaCenas = args[++i];
    else cena = args[i];
}

Application.LoadLevel(cena);
// Motor.Quadro loads a scene that was asked for before it runs any script. This first frame
// therefore puts the scene in place and calls Start on its enabled, active scripts.
Motor.Quadro();
for (string linha; (linha = Console.ReadLine()) != null;)
{
    // Cuts the line from the first " #" on. A line that starts with "#" has no space before the
    // sign, so it is skipped just below instead.
    if (linha.Contains(" #")) linha = linha.Substring(0, linha.IndexOf(" #"));
    // Splits into at most four parts, so the last part keeps its spaces: "send Board Say hi there"
    // gives p[3] = "hi there".
    string[] p = linha.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
    if (p.Length == 0 || p[0].StartsWith("#")) continue;
    float Numero(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
    switch (p[0])
    {
        // Runs round(seconds / 0.02) frames, so "wait 1" runs 50 frames.
        case "wait": Motor.Esperar(Numero(1)); break;
        case "key": Motor.Quadro(tecla: p[1]); break;
        case "click": Motor.Quadro(clique: new Vector2(Numero(1), Numero(2))); break;
        // Takes everything after "type " from the trimmed line, so the whole rest of the line is
        // typed, spaces included, not only p[1].
        case "type": Motor.Quadro(digitado: linha.Trim().Substring(5)); break;
        case "load": Application.LoadLevel(p[1]); Motor.Quadro(); break;
        case "screen": Motor.Desenhos.ForEach(d => Console.WriteLine(d)); break;
        case "gizmos": Motor.Linhas.ForEach(Console.WriteLine); break;
        case "prefs": foreach (string v in PlayerPrefs.Listar()) Console.WriteLine(v); break;
        case "send":
            GameObject alvo = GameObject.Find(p[1]);
            if (alvo) alvo.SendMessage(p[2], p.Length > 3 ? p[3] : null);
            else Console.WriteLine("no object " + p[1]);
            break;
        case "show":
            foreach (GameObject go in Motor.Objetos().Where(o => o.name == p[1]))
                Console.WriteLine(go.name + " position " + go.transform.position + " scale " + go.transform.localScale
                    + " active " + go.activeInHierarchy.ToString().ToLower() + " components "
                    + string.Join(", ", Motor.Componentes(go)));
            break;
        default: Console.WriteLine("unknown command: " + p[0]); break;
    }
}
