/*
 * Runs fim and ranking against a local ServidorRanking. HttpClient.DefaultProxy points at its
 * port, so requests to any host reach it. The tests check the summed score and time, sending the
 * name, the highlighted player row, and the messages for an empty or stopped server.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Apoio;

/// <summary>The end screen and the ranking screen against the ranking stand-in (jobs 14, 15).</summary>
public class RankingTests
{
    static ServidorRanking Servidor()
    {
        ServidorRanking servidor = new ServidorRanking(0);
        // DefaultProxy is static, so it stays set for the tests that follow.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + servidor.Porta);
        return servidor;
    }

    [Fact]
    public async Task FimSomaEnviaONomeEORankingDestacaALinhaDoJogador()
    {
        ServidorRanking servidor = Servidor();
        // Seeds Bia first, so the player's entry gets id 2.
        await new HttpClient().GetStringAsync("http://ranking.example/?opt=gravar&nome=Bia&tempo=00:50:00&pontos=99");
        // Bonuses 10 + 5 give 15, and times 30.5 + 40.25 = 70.75 s show as 01:10:75.
        Abrir("fim", null, "bonus_level_1", 10, "bonus_level_3", 5, "tempo_level_1", 30.5f, "tempo_level_3", 40.25f);
        Assert.Contains("15", Textos());
        Assert.Contains("01:10:75", Textos());

        Motor.Quadro(digitado: "Ana Maria de Souza Lima");
        Clicar(490, 375);
        Motor.Quadro();
        Assert.Contains(Textos(), t => t.StartsWith("Sending"));
        Motor.Esperar(0.5f);

        Assert.Equal("ranking", Application.loadedLevelName);
        Assert.Equal("2", PlayerPrefs.GetString("id_ranking"));
        Assert.False(PlayerPrefs.HasKey("bonus_level_1"));
        // Only the name's first 16 characters are listed.
        Assert.Equal(new[] { "Bia", "Ana Maria de Sou" }, Textos().Where(t => t == "Bia" || t.StartsWith("Ana")));
        Assert.Contains("01:10:75", Textos());
        // The player's row is the only yellow one: three draws, all at y 188.
        Desenho[] destaque = Motor.Desenhos.Where(d => d.cor.r == 1 && d.cor.g == 1 && d.cor.b == 0).ToArray();
        Assert.Equal(3, destaque.Length);
        Assert.All(destaque, d => Assert.Equal(188, d.rect.y));
        servidor.Parar();
    }

    [Fact]
    public void OkSemNomeNaoEnviaEEnvioQueFalhaDeixaTentarDeNovo()
    {
        ServidorRanking servidor = Servidor();
        Abrir("fim");
        Motor.Quadro();
        // OK with an empty name only logs the prompt. No request is sent and the scene stays fim.
        Clicar(490, 375);
        Motor.Esperar(0.5f);
        Assert.Contains("Informe seu nome completo", Saida);
        Assert.Equal(0, servidor.Quantas);
        Assert.Equal("fim", Application.loadedLevelName);
        servidor.Parar();

        // With the server stopped, the failed send hides "Sending" and shows the OK button again.
        Motor.Quadro(digitado: "Ana");
        Clicar(490, 375);
        Motor.Esperar(0.5f);
        Assert.DoesNotContain(Textos(), t => t.StartsWith("Sending"));
        Assert.True(Ha("button", "gui_bt_ok0"));
    }

    [Fact]
    public void RankingSemServidorOuVazio()
    {
        ServidorRanking servidor = Servidor();
        // A fresh server has no entries; once it is stopped, the unavailable message shows
        // instead.
        Abrir("ranking");
        Motor.Esperar(0.5f);
        Assert.Contains("Nenhuma informação encontrada.", Textos());

        servidor.Parar();
        Abrir("ranking");
        Motor.Esperar(0.5f);
        Assert.Contains("Serviço indisponível no momento.", Textos());
    }
}
