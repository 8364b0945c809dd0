// Stand-in for the iTween animation plug-in, which no registry serves: a small replacement written
// from the calls in src/. Each tween is an iTween component on the object it moves and removes
// itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, bounce, easeInExpo, easeOutExpo, easeInOutExpo, easeOutBack, easeInSine, easeOutSine, easeInOutSine }

    public enum LoopType { none }

    string tipo;
    Hashtable args;
    float inicio, tempo, comprimento;
    EaseType curva;
    bool comecou, parado;
    Vector3 de;
    Vector3[] caminho;
    Quaternion giroDe, giroPara;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable tabela = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) tabela[args[i]] = args[i + 1];
        return tabela;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Criar(target, "move", args);

    public static void ScaleTo(GameObject target, Hashtable args) => Criar(target, "scale", args);

    public static void RotateTo(GameObject target, Hashtable args) => Criar(target, "rotate", args);

    /// <summary>Sends each value between "from" and "to" (Rects or numbers) to the "onupdate" method.</summary>
    public static void ValueTo(GameObject target, Hashtable args) => Criar(target, "value", args);

    /// <summary>Shakes by up to "amount" on each axis, then puts the object back where it was.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) => Criar(target, "shake", args);

    /// <summary>Stops every tween on the object, running or still waiting for its delay.</summary>
    public static void Stop(GameObject target)
    {
        foreach (Component c in target.componentes.ToArray())
            if (c is iTween t) t.Parar();
    }

    static void Criar(GameObject alvo, string tipo, Hashtable args)
    {
        iTween t = (iTween)alvo.AddComponent(typeof(iTween));
        t.tipo = tipo;
        t.args = args;
        t.inicio = Time.time + Numero(args["delay"], 0);
        t.tempo = Numero(args["time"], 1);
        t.curva = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
    }

    static float Numero(object valor, float padrao) => valor == null ? padrao : Convert.ToSingle(valor);

    void Parar()
    {
        parado = true;
        Destroy(this);
    }

    /// <summary>Takes the start values when the delay is over; an older move, scale or rotate of the object stops then.</summary>
    void Comecar()
    {
        comecou = true;
        if (tipo != "value")
            foreach (Component c in gameObject.componentes.ToArray())
                if (c is iTween t && t != this && t.tipo == tipo && t.comecou && !t.parado) t.Parar();
        de = tipo == "scale" ? transform.localScale : transform.position;
        if (tipo == "move")
        {
            caminho = args["path"] is Vector3[] pontos ? pontos : new[] { de, (Vector3)args["position"] };
            for (int i = 1; i < caminho.Length; i++) comprimento += Vector3.Distance(caminho[i - 1], caminho[i]);
        }
        giroDe = transform.rotation;
        // The one caller gives the target angles under "position".
        if (tipo == "rotate") giroPara = Quaternion.Euler((Vector3)args["position"]);
    }

    void Update()
    {
        if (parado || Time.time < inicio - 1e-4f) return;
        if (!comecou) Comecar();
        float t = tempo <= 0 ? 1 : Mathf.Clamp01((Time.time - inicio) / tempo);
        float f = t >= 1 ? 1 : Curva(curva, t);
        switch (tipo)
        {
            case "move": transform.position = NoCaminho(f); break;
            case "scale": transform.localScale = Vector3.LerpUnclamped(de, (Vector3)args["scale"], f); break;
            case "rotate": transform.rotation = Quaternion.SlerpUnclamped(giroDe, giroPara, f); break;
            case "shake":
                Vector3 a = (Vector3)args["amount"];
                transform.position = t >= 1 ? de : de + new Vector3(a.x * (UnityEngine.Random.value * 2 - 1), a.y * (UnityEngine.Random.value * 2 - 1), a.z * (UnityEngine.Random.value * 2 - 1));
                break;
            case "value":
                object valor;
                if (args["from"] is Rect r0)
                {
                    Rect r1 = (Rect)args["to"];
                    valor = new Rect(r0.x + (r1.x - r0.x) * f, r0.y + (r1.y - r0.y) * f, r0.width + (r1.width - r0.width) * f, r0.height + (r1.height - r0.height) * f);
                }
                else valor = Numero(args["from"], 0) + (Numero(args["to"], 0) - Numero(args["from"], 0)) * f;
                gameObject.SendMessage((string)args["onupdate"], valor);
                break;
        }
        if (t < 1) return;
        Parar();
        // "oncomplete" names a method called at the end on "oncompletetarget", else on this object.
        if (args["oncomplete"] is string metodo) ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage(metodo);
    }

    /// <summary>The point at fraction f of the path's length, walked point to point.</summary>
    Vector3 NoCaminho(float f)
    {
        float falta = f * comprimento;
        for (int i = 1; i < caminho.Length; i++)
        {
            float trecho = Vector3.Distance(caminho[i - 1], caminho[i]);
            if (falta <= trecho || i == caminho.Length - 1)
                return Vector3.LerpUnclamped(caminho[i - 1], caminho[i], trecho > 0 ? falta / trecho : 1);
            falta -= trecho;
        }
        return caminho[0];
    }

    static float Curva(EaseType tipo, float t)
    {
        const float c = 1.70158f;
        switch (tipo)
        {
            case EaseType.spring: return 1 - (1 - t) * (1 - t) * Mathf.Cos(2.5f * (float)Math.PI * t);
            case EaseType.bounce: return Quique(t);
            case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInOutExpo: return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
            case EaseType.easeOutBack: return 1 + (c + 1) * (t - 1) * (t - 1) * (t - 1) + c * (t - 1) * (t - 1);
            case EaseType.easeInSine: return 1 - Mathf.Cos(t * (float)Math.PI / 2);
            case EaseType.easeOutSine: return Mathf.Sin(t * (float)Math.PI / 2);
            case EaseType.easeInOutSine: return (1 - Mathf.Cos((float)Math.PI * t)) / 2;
            default: return t;
        }
    }

    /// <summary>Falls and bounces three times, each bounce lower, landing on 1.</summary>
    static float Quique(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1 / d) return k * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }
}
