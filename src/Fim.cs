/*
 * Shows the end-of-game screen. Start loads textures and fonts, sums the per-level bonus and time
 * values kept in PlayerPrefs, and formats the time as mm:ss:cc text. OnGUI draws on a 640×480
 * layout scaled to the screen and shows either a name field with an OK button or a sending
 * message, switched by status_gravando. OK starts ranking_grava, which posts name, time and points
 * to the ranking service; a saved reply clears PlayerPrefs, keeps the returned id and opens the
 * ranking scene.
 */
using UnityEngine;
using System.Collections;

public class Fim : MonoBehaviour
{
    public int num_levels;

    public int bonus_total;
    public float tempo_total;

    private Texture2D gui_bg1;
    private Rect rect_bg1;

    private Texture2D gui_painel1;
    private Rect rect_painel1;

    private Texture2D gui_score;

    private Texture2D gui_bt_newgame0;
    private Texture2D gui_bt_newgame1;

    private Texture2D gui_txt_fim;

    private Texture2D gui_bt_ok0;
    private Texture2D gui_bt_ok1;

    private Texture2D gui_textfield;

    /// <summary>
    /// An empty value both blocks sending and makes OnGUI show the placeholder hint.
    /// </summary>
    private string form_nome = string.Empty;

    public Texture2D tarja_preta;

    public float vSbarValue;
    public Vector2 scrollPosition;





    GUIStyle font_quadrangle = new GUIStyle();
    GUIStyle font_aeromatics = new GUIStyle();


    string form_tempo;
    string form_pontos;

    /// <summary>
    /// True while a ranking post is in flight; it hides the form so OK cannot be pressed again, and
    /// ranking_grava sets it back to false when the save fails.
    /// </summary>
    bool status_gravando;

    void Start()
    {
        gui_painel1 = Resources.Load("GUI/gui_painel1", typeof(Texture2D)) as Texture2D;
        gui_bg1 = Resources.Load("GUI/gui_bg1", typeof(Texture2D)) as Texture2D;
        gui_score = Resources.Load("GUI/gui_score", typeof(Texture2D)) as Texture2D;
        gui_bt_newgame0 = Resources.Load("GUI/gui_bt_newgame0", typeof(Texture2D)) as Texture2D;
        gui_bt_newgame1 = Resources.Load("GUI/gui_bt_newgame1", typeof(Texture2D)) as Texture2D;
        gui_txt_fim = Resources.Load("GUI/gui_txt_fim", typeof(Texture2D)) as Texture2D;
        gui_bt_ok0 = Resources.Load("GUI/gui_bt_ok0", typeof(Texture2D)) as Texture2D;
        gui_bt_ok1 = Resources.Load("GUI/gui_bt_ok1", typeof(Texture2D)) as Texture2D;
        gui_textfield = Resources.Load("GUI/gui_textfield", typeof(Texture2D)) as Texture2D;

        //fade inicial
        (GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0, 0, 0, 1), 0);
        (GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0, 0, 0, 0), 1.5F);

        //prepara tarja preta
        tarja_preta = new Texture2D(1, 1);
        // A single white pixel, stretched by DrawTexture and tinted by GUI.color in OnGUI, becomes
        // the translucent band behind the ranking form; Apply uploads the pixel change.
        tarja_preta.SetPixel(0, 0, Color.white);
        tarja_preta.Apply();

        font_quadrangle.font = Resources.Load("Fonts/quadrangle", typeof(Font)) as Font;
        font_quadrangle.normal.textColor = Color.white;
        font_aeromatics.font = Resources.Load("Fonts/aeromatics", typeof(Font)) as Font;
        font_aeromatics.normal.textColor = Color.white;

        // GetInt returns 0 for a missing key, so a level with no stored bonus adds nothing; the
        // sum is added onto whatever bonus_total already holds.
        bonus_total += PlayerPrefs.GetInt("bonus_level_1");
        bonus_total += PlayerPrefs.GetInt("bonus_level_2");
        bonus_total += PlayerPrefs.GetInt("bonus_level_3");
        bonus_total += PlayerPrefs.GetInt("bonus_level_4");
        bonus_total += PlayerPrefs.GetInt("bonus_level_5");
        bonus_total += PlayerPrefs.GetInt("bonus_level_6");
        bonus_total += PlayerPrefs.GetInt("bonus_level_7");
        bonus_total += PlayerPrefs.GetInt("bonus_level_8");

        // Times are summed in seconds, e.g. 60.2 and 65.5 give 125.7, which is formatted below as
        // 02:05:70.
        tempo_total += PlayerPrefs.GetFloat("tempo_level_1");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_2");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_3");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_4");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_5");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_6");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_7");
        tempo_total += PlayerPrefs.GetFloat("tempo_level_8");

        Debug.Log(tempo_total);
        Debug.Log(ConvSecToTime(tempo_total) + ":" + ConvMillisToTime(tempo_total));

        form_pontos = bonus_total.ToString();
        form_tempo = ConvSecToTime(tempo_total) + ":" + ConvMillisToTime(tempo_total);





    }

    /// <summary>
    /// Passes 0.6 to StartFade, then waits a full second, longer than that, before the scene is
    /// swapped.
    /// </summary>
    public IEnumerator load_level(string level)
    {
        (GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0, 0, 0, 1), 0.6F);
        yield return new WaitForSeconds(1);
        Application.LoadLevel(level);
    }

    void Update()
    {
        
    }

    void OnGUI()
    {
        int width = 640; // define the width of the game
        int height = 480; // define the height of the game

        Matrix4x4 oldMatrix = GUI.matrix; // store old transform of the stage
        // convert screen to real scale
        Matrix4x4 rslMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((1.0f * Screen.width) / width, (1.0f * Screen.height) / height, 1.0f));
        // Maps the 640×480 layout to the real screen; a 1280×960 screen gives factors 2 and 2, so
        // Rect(12, 40, 620, 400) covers 24, 80, 1240, 800 pixels, and other aspect ratios stretch
        // the layout.
        GUI.matrix = rslMatrix; // insert new transform



        GUI.DrawTexture(new Rect(0, 0, width, height), gui_bg1);
        GUI.DrawTexture(new Rect(12, 40, 620, 400), gui_painel1);
        GUI.DrawTexture(new Rect(64, 60, 500, 140), gui_txt_fim);

        GUIStyle gui_style = new GUIStyle();
        gui_style.normal.background = gui_bt_newgame0;
        gui_style.hover.background = gui_bt_newgame1;

        GUI.color = Color.white;
        // font_quadrangle is one shared style changed before each label, so its colour, size and
        // alignment must be set again on every OnGUI pass in this order.
        font_quadrangle.normal.textColor = new Color(1F, 0.88F, 0);
        font_quadrangle.fontStyle = FontStyle.Italic;
        font_quadrangle.fontSize = 18;
        font_quadrangle.alignment = TextAnchor.LowerCenter;
        GUI.DrawTexture(new Rect(130, 220, 182, 66), gui_score);
        GUI.DrawTexture(new Rect(330, 220, 182, 66), gui_score);
        font_quadrangle.normal.textColor = new Color(0, 0, 0);


        GUI.Label(new Rect(140, 150, 154, 95), "Points", font_quadrangle);
        GUI.Label(new Rect(340, 150, 154, 95), "Time", font_quadrangle);

        font_quadrangle.normal.textColor = new Color(255 / 255F, 220 / 255F, 0 / 255F);
        GUI.Label(new Rect(140, 176, 154, 95), bonus_total.ToString(), font_quadrangle);
        GUI.Label(new Rect(340, 176, 154, 95), form_tempo, font_quadrangle);






        GUI.color = new Color(1, 1, 1, 0.4F);
        GUI.DrawTexture(new Rect(56, 310, 528, 110), tarja_preta);
        GUI.color = Color.white;

        font_aeromatics.normal.textColor = Color.black;
        font_aeromatics.fontStyle = FontStyle.Italic;
        font_aeromatics.fontSize = 15;
        font_aeromatics.alignment = TextAnchor.UpperLeft;

        font_quadrangle.fontSize = 22;
        font_quadrangle.alignment = TextAnchor.UpperLeft;
        font_quadrangle.normal.textColor = new Color(0, 0, 0);

        GUI.Label(new Rect(110, 320, 480, 100), "RANKING ONLINE", font_quadrangle);

        // While sending, only the animated message is drawn, so neither the field nor the OK
        // button can be used.
        if (status_gravando)
        {
            font_aeromatics.normal.textColor = Color.red;
            // The length runs from 7 to 10 because CeilToInt(Time.time * 1.5) % 4 cycles through 0
            // to 3: at Time.time 0.5 it is 1, giving "Sending.", and at 2 it is 3, giving
            // "Sending...".
            string msg = "Sending...".Substring(
                                0,
                                7 + (Mathf.CeilToInt(Time.time * 1.5f) % 4)
            );

            GUI.Label(new Rect(250, 365, 250, 40), msg, font_aeromatics);
        }
        else
        {
            font_quadrangle.fontSize = 18;
            font_quadrangle.normal.textColor = new Color(0, 0.88f, 0);

            GUIStyle gui_textfield_style = new GUIStyle();
            gui_textfield_style.normal.background = gui_textfield;

            GUIStyle gui_bt_ok_style = new GUIStyle();
            gui_bt_ok_style.normal.background = gui_bt_ok0;
            gui_bt_ok_style.hover.background = gui_bt_ok1;

            gui_textfield_style.font = font_aeromatics.font;
            gui_textfield_style.normal.textColor = new Color(255 / 255F, 220 / 255F, 0);
            gui_textfield_style.fontSize = 22;
            gui_textfield_style.padding = new RectOffset(10, 0, 8, 0);

            // Input is capped at 16 characters, and the returned string replaces form_nome on each
            // pass.
            form_nome = GUI.TextField(new Rect(110, 350, 328, 48), form_nome, 16, gui_textfield_style);

            // An empty name only logs and keeps the form. Otherwise the flag is set before the
            // coroutine starts, so the next pass draws the sending message.
            if (GUI.Button(new Rect(442, 349, 96, 57), string.Empty, gui_bt_ok_style))
            {
                if (form_nome == string.Empty)
                {
                    Debug.Log("Informe seu nome completo");
                }
                else
                {
                    status_gravando = true;
                    StartCoroutine(ranking_grava());
                }
            }

            font_aeromatics.normal.textColor = new Color(235 / 255F, 200 / 255F, 0 / 255F);
            font_aeromatics.fontSize = 20;

            if (form_nome == string.Empty)
            {
                GUI.Label(new Rect(126, 360, 300, 100), "Type your name", font_aeromatics);
            }
        }
    }

    void tween_painel1(Rect newCoordinates)
    {
        rect_painel1 = newCoordinates;
    }

    public IEnumerator ranking_grava()
    {
        Debug.Log("Loading Scores");
        // Posted fields are opt, nome, tempo and pontos; tempo is the mm:ss:cc text and pontos the
        // points string, both built in Start.
        WWWForm form = new WWWForm();
        form.AddField("opt", "gravar");
        form.AddField("nome", form_nome);
        form.AddField("tempo", form_tempo);
        form.AddField("pontos", form_pontos);

        WWW download = new WWW("http://ranking.example/games/brainball/ranking.php", form);

        // Yielding the WWW suspends the coroutine until the request finishes, so download.text
        // below holds the whole reply.
        yield return download;

        // An empty reply and a reply of "0" are both treated as not saved, and the player stays on
        // this screen, where the name field and OK come back.
        if (download.text == string.Empty)
        {
            Debug.Log("Nenhuma informação foi encontrada. Tente mais tarde.");
            status_gravando = false;
        }
        else
        {
            if (download.text != "0")
            {
                Debug.Log("Informação salva com sucesso!");
                Debug.Log(download.text);

                // DeleteAll runs before SetString, so the per-level keys summed in Start are
                // cleared while the new id_ranking is kept; the reverse order would erase the id.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetString("id_ranking", download.text);

                Application.LoadLevel("ranking");
            }
            else
            {
                Debug.Log("Erro na gravação");
                status_gravando = false;
            }
        }
    }

    /// <summary>
    /// Turns seconds into mm:ss and drops fractions. For 125.7, valor = floor(5.7) = 5 and min_t =
    /// 2, giving "02:05". Minutes wrap at 60, so 3700 seconds gives min_t 61 and "01:40".
    /// </summary>
    string ConvSecToTime(float segundos)
    {
        int valor;
        int min_t;

        //calcula segundos
        valor = Mathf.FloorToInt(segundos % 60);

        //calcula minutos
        min_t = Mathf.FloorToInt(segundos / 60);
        int min = Mathf.FloorToInt(min_t % 60);

        // Prefixing "00" and keeping the last two characters pads to two digits: 5 becomes "005"
        // and then "05".
        string m = ("00" + min.ToString()).Substring(("00" + min.ToString()).Length - 2, 2);
        string s = ("00" + valor.ToString()).Substring(("00" + valor.ToString()).Length - 2, 2);

        return (m + ":" + s);
    }

    string ConvMillisToTime(float tempo)
    {
        // Takes the first two digits after the decimal point from the float's text, so 125.7 gives
        // "70"; a whole number gives "00". The text is written in the invariant culture, so the
        // separator is always '.'.
        string[] t = tempo.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
        string valor = "00";

        if (t.Length > 1)
        {
            valor = (t[1] + "00").Substring(0, 2);
        }
        else
        {
            valor = "00";
        }
        return (valor);
    }
}
