// Stand-in for the game's online ranking server, which can't be had here: a plain HTTP server on
// 127.0.0.1 that answers on any path, keeping the entries in memory. Point the code's ranking
// address at it with the proxy setting http_proxy=http://127.0.0.1:PORT.
//   form POST opt=gravar, nome, tempo, pontos -> stores the entry, answers its new id ("0" with no nome)
//   GET opt=carregar&id=...                   -> every entry, most points first, "n;pos;id;nome;tempo;pontos|"
//                                                each, or an empty body when nothing is stored
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

if (args.Length == 0 || !int.TryParse(args[0], out int porta))
{
    Console.Error.WriteLine("usage: RankingServer PORT");
    return 2;
}
Console.WriteLine("ranking stand-in on 127.0.0.1:" + new ServidorRanking(porta).Porta);
Thread.Sleep(Timeout.Infinite);
return 0;

public class ServidorRanking
{
    readonly TcpListener escuta;
    readonly List<(int id, string nome, string tempo, int pontos)> entradas = new List<(int, string, string, int)>();

    public ServidorRanking(int porta)
    {
        escuta = new TcpListener(IPAddress.Loopback, porta);
        escuta.Start();
        Task.Run(Atender);
    }

    public int Porta => ((IPEndPoint)escuta.LocalEndpoint).Port;

    public int Quantas => entradas.Count;

    public void Parar() => escuta.Stop();

    async Task Atender()
    {
        while (true)
        {
            TcpClient cliente;
            try { cliente = await escuta.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            using (cliente)
                try { Responder(cliente.GetStream()); }
                catch (IOException) { }
        }
    }

    void Responder(NetworkStream rede)
    {
        StreamReader leitor = new StreamReader(rede, Encoding.ASCII);
        string alvo = leitor.ReadLine().Split(' ')[1];
        int tamanho = 0;
        for (string cabecalho; !string.IsNullOrEmpty(cabecalho = leitor.ReadLine());)
            if (cabecalho.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) tamanho = int.Parse(cabecalho.Substring(15).Trim());
        char[] corpo = new char[tamanho];
        for (int lido = 0; lido < tamanho;) lido += leitor.Read(corpo, lido, tamanho - lido);
        Dictionary<string, string> campos = Campos(alvo.Contains('?') ? alvo.Substring(alvo.IndexOf('?') + 1) : "");
        foreach (KeyValuePair<string, string> c in Campos(new string(corpo))) campos[c.Key] = c.Value;

        string resposta = "";
        campos.TryGetValue("opt", out string opcao);
        if (opcao == "gravar")
        {
            campos.TryGetValue("nome", out string nome);
            if (string.IsNullOrEmpty(nome)) resposta = "0";
            else
            {
                int.TryParse(campos.GetValueOrDefault("pontos"), out int pontos);
                entradas.Add((entradas.Count + 1, nome, campos.GetValueOrDefault("tempo", ""), pontos));
                resposta = entradas.Count.ToString();
            }
        }
        else if (opcao == "carregar")
        {
            int pos = 0;
            foreach (var e in entradas.OrderByDescending(e => e.pontos))
            {
                pos++;
                resposta += pos + ";" + pos + ";" + e.id + ";" + e.nome + ";" + e.tempo + ";" + e.pontos + "|";
            }
        }
        byte[] dados = Encoding.UTF8.GetBytes(resposta);
        byte[] inicio = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
            + dados.Length + "\r\nConnection: close\r\n\r\n");
        rede.Write(inicio);
        rede.Write(dados);
    }

    static Dictionary<string, string> Campos(string texto) => texto.Split('&', StringSplitOptions.RemoveEmptyEntries)
        .Select(p => p.Split('=', 2)).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
}
