// Stand-in for the CameraFade plug-in, which no registry serves: a small replacement written from
// the calls in src/. A full-screen colour overlay that fades from its current colour to another.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    Color de = new Color(0, 0, 0, 0), para = new Color(0, 0, 0, 0);
    float inicio, duracao;
    readonly Texture2D textura = new Texture2D(1, 1) { name = "fade" };

    Color Atual => duracao <= 0 ? para : Color.Lerp(de, para, (Time.time - inicio) / duracao);

    /// <summary>Fades from the colour shown now (clear at first) to the given one over the seconds.</summary>
    public void StartFade(Color cor, float segundos)
    {
        de = Atual;
        para = cor;
        inicio = Time.time;
        duracao = segundos;
    }

    void OnGUI()
    {
        Color cor = Atual;
        if (cor.a <= 0) return;
        GUI.color = cor;
        GUI.depth = -1000;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textura);
    }
}
