/*
 * Builds small levels from text with Nivel, No and Diamante, presses arrow keys through Tecla,
 * then checks where the ball stops and which object Player.Destino holds. Walls with a plain
 * BoxCollider stop the ball or cut a link. Tubes carry the ball along a PathAnimation path to the
 * opposite end and then to that end's saida. Springs throw it to their Destino, and paired
 * switches move a block and swap their states.
 */
using UnityEngine;
using Xunit;
using static Apoio;

/// <summary>The ball's moves over the nodes, tubes, springs and switches (jobs 8 to 11).</summary>
public class MovimentoTests
{
    [Fact]
    public void SetaLevaAoFimDaCadeiaParedeBloqueiaESemLigacaoFica()
    {
        // In these levels up runs along -x and left along -z. Right finds no node. Left is blocked
        // by Muro before it reaches N5. Up passes N2 and stops at N3, the last node before Parede.
        Nivel(No("N1", 0, 0) + No("N2", -2, 0) + No("N3", -4, 0) + "Parede position=-6,0.5,0\n  BoxCollider\n"
            + "Muro position=0,0.5,-2\n  BoxCollider\n" + No("N5", 0, -4));

        Tecla("right");
        Assert.Equal(new Vector3(0, 0.5f, 0), Posicao("Player"));
        Tecla("left");
        Assert.Equal(new Vector3(0, 0.5f, 0), Posicao("Player"));
        Tecla("up");
        Assert.Equal(new Vector3(-4, 0.5f, 0), Posicao("Player"));
        // Destino must be the N3 object itself, not just its spot.
        Assert.Same(GameObject.Find("N3"), Componente<Player>("Player").Destino);
    }

    [Fact]
    public void LigacaoFeitaAMaoFicaEParedeNaLinhaABloqueia()
    {
        Nivel(No("N1", 0, 0, "down_auto=false down=N6 right_auto=false right=N7") + No("N6", 3, -3) + No("N7", 3, 3)
            + "Parede position=1.5,0.5,1.5\n  BoxCollider\n");

        // With both links set by hand, down leaves the ball in place and left takes it to N6 at
        // 3,-3. The link to N7 is the one crossed by Parede.
        Tecla("down");
        Assert.Equal(new Vector3(0, 0.5f, 0), Posicao("Player"));
        Tecla("left");
        Assert.Equal(new Vector3(3, 0.5f, -3), Posicao("Player"));
    }

    /// <summary>
    /// T1 and T2 are the tube's two ends, tied by oposto. The path climbs to height 2.5 and comes
    /// back down at T2, whose saida N5 is where the ball rolls next.
    /// </summary>
    const string Tubo = "Tubo\n  PathAnimation path=-2,0.5,0;-2,2.5,0;-6,2.5,0;-6,0.5,0\n"
        + "T1 parent=Tubo position=-2,0.5,0\n  BoxCollider isTrigger=true\n  MeshRenderer\n  ConectorBezier oposto=T2\n"
        + "T2 parent=Tubo position=-6,0.5,0\n  BoxCollider isTrigger=true\n  MeshRenderer\n  ConectorBezier oposto=T1 saida=N5\n";

    [Fact]
    public void TuboLevaAoOutroLadoEDepoisASaida()
    {
        Nivel(No("N1", 0, 0) + Tubo + No("N5", -6, -4));

        // Up reaches T1; within 3 s the ball rides to T2 and goes on to N5 at -6,-4.
        Tecla("up", 3);
        Assert.Equal(new Vector3(-6, 0.5f, -4), Posicao("Player"));
    }

    [Fact]
    public void ParedeNaSaidaDoTuboParaNoUltimoNoAntesDelaOuNaPontaDoTubo()
    {
        // Parede at z -3 stops the ball at N4, the last node before it. In the second level no
        // node lies before the wall, so the ball stays at T2.
        Nivel(No("N1", 0, 0) + Tubo + No("N4", -6, -2) + "Parede position=-6,0.5,-3\n  BoxCollider\n" + No("N5", -6, -5));

        Tecla("up", 3);
        Assert.Equal(new Vector3(-6, 0.5f, -2), Posicao("Player"));
        Assert.Same(GameObject.Find("N4"), Componente<Player>("Player").Destino);

        Nivel(No("N1", 0, 0) + Tubo + "Parede position=-6,0.5,-1.5\n  BoxCollider\n" + No("N5", -6, -5));

        Tecla("up", 3);
        Assert.Equal(new Vector3(-6, 0.5f, 0), Posicao("Player"));
        Assert.Same(GameObject.Find("T2"), Componente<Player>("Player").Destino);
    }

    [Fact]
    public void MolaLancaABolaAoDestino()
    {
        // Gatilho is a child of Mola and holds both a Conector and a ConectorMola aimed at N6.
        // Parede at -3.5 blocks any run further along -x.
        Nivel(No("N1", 0, 0) + "Mola position=-2,0.5,0\nbt_mola parent=Mola\n"
            + "Gatilho parent=Mola\n  BoxCollider isTrigger=true\n  MeshRenderer\n  Conector\n  ConectorMola Destino=N6\n"
            + "Parede position=-3.5,0.5,0\n  BoxCollider\n" + No("N6", -2, -6));

        // The spring sends the ball to N6, and bt_mola is back to scale 1 within 2 s.
        Tecla("up", 2);
        Assert.Equal(new Vector3(-2, 0.5f, -6), Posicao("Player"));
        Assert.Same(GameObject.Find("N6"), Componente<Player>("Player").Destino);
        Assert.Equal(Vector3.one, GameObject.Find("bt_mola").transform.localScale);
    }

    [Fact]
    public void ChaveLigadaMoveAsPecasEPassaAOutraDesligadaNaoMove()
    {
        Nivel(No("N1", 0, 0)
            + "S1 position=-2,0.5,0\n  BoxCollider isTrigger=true\n  MeshRenderer\n  Conector\n  ChaveBloco status=On oposto=S2 objeto=Bloco posicao=0,0,6 z=true\n"
            + "S2 position=2,0.5,0\n  BoxCollider isTrigger=true\n  MeshRenderer\n  Conector\n  ChaveBloco status=Off oposto=S1 objeto=Bloco posicao=0,0,3 z=true\n"
            + "Base position=1,0,10\nBloco parent=Base position=-5,0.5,-7\n  BoxCollider\n");

        // S2 is Off, so Bloco stays at its start, world -4,0.5,3. That is Base 1,0,10 plus local
        // -5,0.5,-7.
        Tecla("down");
        Assert.Equal(new Vector3(2, 0.5f, 0), Posicao("Player"));
        Assert.Equal(new Vector3(-4, 0.5f, 3), Posicao("Bloco"));

        // S1 is On, so Bloco's world z becomes S1's posicao, 6. The pair then swaps: S1 turns Off
        // and S2 turns On, with S2's material white.
        Tecla("up");
        Assert.Equal(new Vector3(-2, 0.5f, 0), Posicao("Player"));
        Assert.Equal(new Vector3(-4, 0.5f, 6), Posicao("Bloco"));
        Assert.Equal(ChaveBloco.chave.Off, Componente<ChaveBloco>("S1").status);
        Assert.Equal(ChaveBloco.chave.On, Componente<ChaveBloco>("S2").status);
        Assert.Equal(Color.white, GameObject.Find("S2").renderer.material.color);
    }
}
