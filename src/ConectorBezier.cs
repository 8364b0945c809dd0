using UnityEngine;
using System.Collections;

/// <summary>
/// One end of a curved path. Entering from outside sends the ball along the path; the opposite end,
/// flagged with sair, then sends it out to saida.
/// </summary>
public class ConectorBezier : MonoBehaviour
{

    public GameObject oposto;
    public GameObject saida;
    public bool sair;
    public float TempoEntrada = 1;
    public float TempoSaida = 0.25F;

    Vector3[] path;
    int qtd_waypoints;

    Vector3 saida_temporaria;
    int v_destino_id;

    /// <summary>
    /// Hides the marker cube, reads the path from the parent's PathAnimation, and adds a Conector
    /// with every automatic direction turned off.
    /// </summary>
    void Start()
    {
     
        //esconde o cubo do waypoint
        MeshRenderer malha_renderer;
        malha_renderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        malha_renderer.enabled = false;

        //atribui o caminho global
        qtd_waypoints = (transform.parent.GetComponent(typeof(PathAnimation)) as PathAnimation).path.Length;
        path = (transform.parent.GetComponent(typeof(PathAnimation)) as PathAnimation).path;

        //Cria o componente adicional
        gameObject.AddComponent(typeof(Conector));

        //...e o acessa
        Conector novo_conector;
        novo_conector = gameObject.GetComponent(typeof(Conector)) as Conector;
        novo_conector.up_auto = false;
        novo_conector.down_auto = false;
        novo_conector.left_auto = false;
        novo_conector.right_auto = false;  
    }

    void OnTriggerEnter(Collider other)
    {       
        //verifica se � entrada ou sa�da
        if (!sair)
        {            
            // Stops any tween still moving the ball so the path move below starts from its current
            // position.
            iTween.Stop(GameObject.FindGameObjectWithTag("Player"));

           
                //atualiza conector pareado
            Conector con;
            con = oposto.GetComponent(typeof(Conector)) as Conector;
            // The paired connector recalculates its links first and is then told to act as the
            // exit, so the ball's next trigger there goes down the exit branch.
            con.calcula_links();
            
            //informa que o conector pareado deve sair
            ConectorBezier con2;
            con2 = oposto.GetComponent(typeof(ConectorBezier)) as ConectorBezier;
            // Cleared again in OnTriggerExit, so the pair goes back to entry mode once the ball
            // leaves.
            con2.sair = true;

            //verifica se o caminho est� certo ou deve ser invertido)
            if (Vector3.Distance(other.transform.position, path[0]) > Vector3.Distance(other.transform.position, path[qtd_waypoints-1]))
            {
                // ReverseArray returns a new array, so this connector's field now holds the
                // reversed copy while the PathAnimation keeps the original order.
                path = ReverseArray(path);
            }
            //move para a entrada do conector
            iTween.MoveTo(other.gameObject, iTween.Hash("path", path, "movetopath", false, "time", TempoEntrada, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
        }
        else
        {
            //Verifica se o ponto de destino est� no caminho direto
            if (Physics.Linecast(transform.position, saida.transform.position))
            {
                //pega as posi��es das pe�as origem e destino
                Vector3 destino = saida.transform.position;
                Vector3 origem = transform.position;
                //aponta o raycast para a posi��o da pe�a destino
                transform.LookAt(destino);
                // Direction from this connector toward the exit, equal to destino minus origem;
                // the raycast below runs along it for at most 100 units.
                Vector3 direcao = (origem - destino) * -1;

                //pega array com o caminho
                RaycastHit[] hits = Physics.RaycastAll(origem, direcao, 100);               


                //pecorre todos os objetos entre origem e destino
                if (hits.Length > 0)
                {
                    Debug.Log("_____i_________");
                    ArrayList trava = new ArrayList();
                    ArrayList caminho = new ArrayList();
                    ArrayList posicao = new ArrayList();
                    for (int i = 0; i < hits.Length; i++)
                    {
                        //se achou uma trava que esteja antes da saida...
                        if (Vector3.Distance(transform.position, hits[i].collider.transform.position) <
                            Vector3.Distance(transform.position, saida.transform.position))
                        {
                            //verifica se trava � um conector ou trava de fato
                            if (hits[i].collider.GetComponent(typeof(Conector)))
                            {
                                //� conector e registra como saida possivel
                                caminho.Add(hits[i].collider.transform.position);
                                // Keeps the index into hits, so the chosen connector's GameObject
                                // can be looked up again later.
                                posicao.Add(i);
                                Debug.Log(hits[i].collider.name);
                            }
                            else
                            {
                                //� trava e registra na lista de travas
                                trava.Add(hits[i].collider.transform.position);
                            }
                        }
                    }

                    //verifica se h� travas e se houver conector (hit mais que 1)                   
                    if (trava.Count > 0 && (hits.Length > 1))
                    {
                        //Calcula a trava que est� mais perto
                        Vector3 posTrava = new Vector3(1000, 1000, 1000);
                        for (int i = 0; i < trava.Count; i++)
                        {
                            if (Vector3.Distance((Vector3)trava[i], transform.position) < Vector3.Distance(posTrava, transform.position))
                            {
                                posTrava = (Vector3)trava[i];
                            }
                        }


                        // Starts at this connector's own position (distance zero), so any
                        // connector in front of the blocker can replace it; with none, the ball
                        // stays here and this connector is its Destino.
                        Vector3 novo_destino = transform.position;
                        v_destino_id = -1;

                        //compara sa�das e encurta o caminho
                        for (int i = 0; i < caminho.Count; i++)
                        {
                            // Picks the farthest connector that is still closer than the nearest
                            // blocker, so the ball goes as far as it can without passing the
                            // blocker.
                            if ((Vector3.Distance((Vector3)caminho[i], transform.position) <
                                    Vector3.Distance(posTrava, transform.position)) &&
                                    (Vector3.Distance((Vector3)caminho[i], transform.position) >
                                    Vector3.Distance(novo_destino, transform.position)))
                            {
                                novo_destino = (Vector3)caminho[i];
                                v_destino_id = (int)posicao[i];
                            }
                        }


                        Debug.Log("colidiu");
                        Debug.Log("destino->" + novo_destino);
                        //atualiza o destino
                        saida_temporaria = novo_destino;

                        //atualiza o destino de Player
                        (GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))
                                                               as Player).Destino = v_destino_id < 0 ? gameObject : hits[v_destino_id].collider.gameObject;
                    }
                    else
                    {
                        Debug.Log("n�o colidiu");
                        //destino nao foi alterado... manda original
                        saida_temporaria = saida.transform.position;

                        //atualiza o destino de Player
                        (GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))
                                                               as Player).Destino = saida;
                    }
                }
                else
                {
                    //destino nao foi alterado... manda original
                    saida_temporaria = saida.transform.position;

                    //atualiza o destino de Player
                    (GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))
                                                           as Player).Destino = saida;
                }
            }

            //Se n�o h� travas, segue normalmente            
            //sai do console
            iTween.MoveTo(other.gameObject, iTween.Hash("position", saida_temporaria, "time", TempoSaida, "delay", 0, "easetype", iTween.EaseType.linear));
        }
    }

    void OnTriggerExit(Collider other)
    {
        sair = false;
    }

    void OnDrawGizmos()
    {
        if (saida != null)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(saida.transform.position, new Vector3(0.5F, 0.5F, 0.5F));
            Gizmos.DrawLine(transform.position, saida.transform.position);
        }
    }


    /// <summary>
    /// Returns null for a null or empty array, and a new reversed copy otherwise.
    /// </summary>
    static T[] ReverseArray<T>(T[] array)
    {
        // Copy reversed array, does not overwrite original values.
        T[] returnArray = null;

        int length = array == null ? 0 : array.Length;
        if (length > 0)
        {
            returnArray = new T[length];

            for (int i = 0, j = length - 1; i < length; i++, j--)
            {
                returnArray[i] = array[j];
            }
        }

        return returnArray;
    }
}
