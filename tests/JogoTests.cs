/*
 * Checks the level menu, a level's intro, clock, pause menu, loss and win paths, the end screen,
 * the flying camera with its flickering light, and the gizmo lines. Each test first loads a scene
 * with fresh prefs through Abrir or Nivel. It then moves game time with Motor.Esperar and sends
 * clicks or keys one frame at a time. Results are read back from drawn texts and textures, object
 * positions, the Saida log and saved PlayerPrefs. Relogio turns the drawn clock back into seconds
 * so that times can be compared as numbers.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Apoio;

/// <summary>The level menu, a level's opening, clock, pause, loss and end, and the ending (jobs 1 to 7, 12, 13).</summary>
public class JogoTests
{
    /// <summary>The clock as it reads: "MM:SS" and ".hh".</summary>
    static float Relogio()
    {
        string[] t = Textos();
        // Takes the first five-character text with ':' at index 2 as minutes and seconds, and the
        // first three-character text starting with '.' as hundredths. First throws if either text
        // is not drawn. The menu's eight-character "02:05:40" never matches.
        string mmss = t.First(x => x.Length == 5 && x[2] == ':'), hh = t.First(x => x.Length == 3 && x[0] == '.');
        // Example: "01:05" and ".25" give 1*60 + 5 + 25/100 = 65.25 seconds.
        return int.Parse(mmss.Substring(0, 2)) * 60 + int.Parse(mmss.Substring(3)) + int.Parse(hh.Substring(1)) / 100f;
    }

    [Fact]
    public void MenuSomaCreditosTrancaNiveisEAbreOsLiberados()
    {
        // Level 1 saved with bonus 12 and time 125.4 s. The menu shows the total "12", the level's
        // "+12" and the time as 02:05:40, which is 2 min 5 s 40 hundredths. Level 2 is drawn as a
        // button, level 3 only as a texture.
        Abrir("LevelMenu", null, "bonus_level_1", 12, "tempo_level_1", 125.4f);
        Assert.Contains("12", Textos());
        Assert.Contains("+12", Textos());
        Assert.Contains("02:05:40", Textos());
        Assert.True(Ha("button", "level_2_0"));
        Assert.True(Ha("texture", "level_3_0"));
        Assert.False(Ha("button", "level_3_0"));

        // A click at 380,230 must leave the menu in place, while 260,230 loads cenario2 about a
        // second later.
        Clicar(380, 230);
        Motor.Esperar(1.5f);
        Assert.Equal("LevelMenu", Application.loadedLevelName);
        Clicar(260, 230);
        Motor.Esperar(1.1f);
        Assert.Equal("cenario2", Application.loadedLevelName);

        // Reopened with no prefs; 300,430 leads back to Main.
        Abrir("LevelMenu");
        Clicar(300, 430);
        Motor.Esperar(1.1f);
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void AberturaMostraONivelESoltaABolaEORelogioCorre()
    {
        // With no prefs, cenario1's intro shows the level name and hint at 2 s while Jogo.ativo is
        // false. By 10 s the intro is gone and ativo is true.
        Abrir("cenario1");
        Motor.Esperar(2);
        Assert.Contains("Level 1", Textos());
        Assert.Contains("Use ARROW KEYS to move the ball!", Textos());
        Assert.False(Componente<Jogo>("Camera").ativo);

        Motor.Esperar(8);
        Assert.True(Componente<Jogo>("Camera").ativo);
        Assert.DoesNotContain("Level 1", Textos());
        Assert.Equal(new Vector3(0, 0.5f, 0), Posicao("Player"));
        Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), GameObject.Find("Player").transform.localScale);
        // The clock follows game time to one decimal. The bonus shown is floor(60 - clock), so a
        // clock of 3.4 shows "56".
        float antes = Relogio();
        Motor.Esperar(2);
        Assert.Equal(antes + 2, Relogio(), 1);
        Assert.Contains(Mathf.FloorToInt(60 - Relogio()).ToString(), Textos());
    }

    [Fact]
    public void PausaParaORelogioResumeContinuaRestartRecarregaEMenuVolta()
    {
        Abrir("cenario1");
        Motor.Esperar(10);
        // 100,420 opens the pause menu, and the clock then stays frozen for 3 s.
        Clicar(100, 420);
        Motor.Esperar(2);
        float parado = Relogio();
        Motor.Esperar(3);
        Assert.Equal(parado, Relogio(), 2);
        Assert.True(Ha("button", "gui_bt_resume0"));

        // After Resume at 300,200, only 1.2 of the next 2 s are added to the clock.
        Clicar(300, 200);
        Motor.Esperar(2);
        Assert.Equal(parado + 1.2f, Relogio(), 1);

        Clicar(100, 420);
        Motor.Esperar(2);
        // Clearing Saida first means "loaded: cenario1" can only come from Restart at 300,300,
        // within one frame.
        Saida.Clear();
        Clicar(300, 300);
        Motor.Quadro();
        Assert.Contains("loaded: cenario1", Saida);

        Motor.Esperar(10);
        Clicar(100, 420);
        Motor.Esperar(2);
        // The pause menu's button at 300,360 returns to LevelMenu.
        Clicar(300, 360);
        Motor.Esperar(1);
        Assert.Equal("LevelMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MorteMostraATelaDePerdaERetryRecarrega()
    {
        Abrir("cenario1");
        Motor.Esperar(10);
        // The message goes to the Camera object, which holds Jogo. Four seconds later the lose
        // texture shows, the ball is hidden, Sombra is gone and the flying camera has LookAt set.
        GameObject.Find("Camera").SendMessage("executar_morte");
        Motor.Esperar(4);
        Assert.True(Ha("texture", "gui_txt_lose"));
        Assert.False(GameObject.Find("Player").renderer.enabled);
        Assert.Null(GameObject.Find("Sombra"));
        Assert.True(Componente<CameraVoadora>("CameraVoadora").LookAt);

        Saida.Clear();
        // Retry at 300,260 reloads the level within 0.6 s.
        Clicar(300, 260);
        Motor.Esperar(0.6f);
        Assert.Contains("loaded: cenario1", Saida);
    }

    [Fact]
    public void DiamanteGravaBonusETempoEVoltaAoMenu()
    {
        Abrir("cenario1");
        Motor.Esperar(10);
        // Up then left brings the ball to the diamond. Picking it up plays Item, removes Losango
        // and spawns a Particula clone at -4,0.5,-3. It also saves a time between 1 and 3 s and a
        // bonus of floor(60 - time), so 2.3 s gives 57.
        Tecla("up", 0.5f);
        Tecla("left", 0.5f);
        Assert.Contains("sound: Item", Saida);
        Assert.Null(GameObject.Find("Losango"));
        Assert.Equal(new Vector3(-4, 0.5f, -3), Motor.Objetos().Single(o => o.name == "Particula(Clone)").transform.position);
        float tempo = PlayerPrefs.GetFloat("tempo_level_1");
        Assert.InRange(tempo, 1, 3);
        Assert.Equal(Mathf.FloorToInt(60 - tempo), PlayerPrefs.GetInt("bonus_level_1"));

        Motor.Esperar(2.5f);
        Assert.Equal("LevelMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Cenario8VaiAoFimEJogoConcluidoTambem()
    {
        // The diamond sits on N2, so one press of up ends the level, and ending cenario8 loads
        // fim. Sending executar_jogoconcluido to cenario1 also loads fim.
        Nivel(No("N1", 0, 0) + No("N2", -2, 0) + Diamante(-2, 0), "cenario8");
        Tecla("up", 3);
        Assert.Equal("fim", Application.loadedLevelName);

        Abrir("cenario1");
        Motor.Esperar(10);
        GameObject.Find("Camera").SendMessage("executar_jogoconcluido");
        Motor.Esperar(1.5f);
        Assert.Equal("fim", Application.loadedLevelName);
    }

    [Fact]
    public void NivelTerminadoDepoisDoLimiteGravaBonusZeroEmQualquerQuadro()
    {
        // The second pass finishes one Motor.Passo later than the first. A bonus of 0 must be
        // saved in both frames, not a negative value such as floor(60 - 61) = -1.
        for (int quadros = 0; quadros < 2; quadros++)
        {
            Nivel(No("N1", 0, 0) + No("N2", -2, 0) + Diamante(-2, 0));
            Motor.Esperar(61 + quadros * Motor.Passo);
            Tecla("up", 0.5f);
            Assert.True(PlayerPrefs.HasKey("bonus_level_1"));
            Assert.Equal(0, PlayerPrefs.GetInt("bonus_level_1"));
        }
    }

    [Fact]
    public void FimPulaAAberturaEEscreveFIM()
    {
        // fim draws "FIM" within 2 s and no "Level" intro text.
        Abrir("fim");
        Motor.Esperar(2);
        Assert.Contains("FIM", Textos());
        Assert.DoesNotContain(Textos(), t => t.StartsWith("Level"));
        // The end screen's name field is drawn, and no full-screen draw with any alpha covers it.
        int campo = Motor.Desenhos.FindIndex(d => d.tipo == "field");
        Assert.True(campo >= 0);
        // Only draws after the field are checked, since later draws paint over earlier ones.
        Assert.DoesNotContain(Motor.Desenhos.Skip(campo), d => d.rect.width >= 640 && d.rect.height >= 480 && d.cor.a > 0);
    }

    [Fact]
    public void CameraVoadoraGiraDentroDosLimitesELuzPisca()
    {
        Abrir("cenario1");
        float[] luz = new float[100];
        // Over 100 samples 0.1 s apart, the flying camera stays within x -10..20 and z -5..15 at
        // height 4. The light's intensity stays within 0.8..1.8 yet varies by more than 0.1.
        for (int i = 0; i < luz.Length; i++)
        {
            Motor.Esperar(0.1f);
            Vector3 p = Posicao("CameraVoadora");
            Assert.InRange(p.x, -10, 20);
            Assert.InRange(p.z, -5, 15);
            Assert.Equal(4, p.y);
            luz[i] = GameObject.Find("lightExplode").light.intensity;
            Assert.InRange(luz[i], 0.8f, 1.8f);
        }
        Assert.True(luz.Max() - luz.Min() > 0.1f);
        // After the last step the camera's forward must point exactly at 5,0,5.
        Vector3 olhar = GameObject.Find("CameraVoadora").transform.rotation * Vector3.forward;
        Assert.Equal((new Vector3(5, 0, 5) - Posicao("CameraVoadora")).normalized, olhar);
    }

    [Fact]
    public void GizmosDesenhamSoAsLigacoesUsaveis()
    {
        // Parede lies on the line from N1 to N7, so only the N1 to N6 link is drawn. Motor.Linhas
        // holds positions with one decimal.
        Nivel(No("N1", 0, 0, "down_auto=false down=N6 right_auto=false right=N7") + No("N6", 3, -3) + No("N7", 3, 3)
            + "Parede position=1.5,0.5,1.5\n  BoxCollider\n");
        Assert.Contains("line (0.0, 0.5, 0.0) (3.0, 0.5, -3.0)", Motor.Linhas);
        Assert.DoesNotContain("line (0.0, 0.5, 0.0) (3.0, 0.5, 3.0)", Motor.Linhas);
    }
}
