/*
 * Eases the child block named "bloco" between an offset origin and the spot where it was placed in
 * the scene. While a "player"-type entity overlaps this entity the block moves toward that placed
 * spot, and when the overlap ends it moves back to the origin. Each change between overlapping and
 * not overlapping resets the shared timer and plays the attached AudioSource. The two move methods
 * use the same timer, duration and easing function.
 */
using UnityEngine;

[RequireComponent(typeof(DPEntity))]
public class MoveParaPosicaoQuandoPerto : MonoBehaviour {

    public Vector3 OrigemOffset = Vector3.zero;
    Vector3 Origem;
    Vector3 Destino;
    DPEntity player;
    bool ativa = false;
    /// <summary>
    /// Starts above the default time of 3 so that, with no overlap on the first frame, the block is
    /// set straight to Origem without an ease.
    /// </summary>
    float timer = 4;
    public float time = 3;
    public EasingType easingType;
    DPEntity dpe;
    DPEntity realBlock;
    static Tools.EaseFunction er;
    Tools.EaseFunction func = Tools.linear;
    string[] tipos = new string[] { "player" };

    void Start()
    {
        func = Tools.getEase(easingType);
        realBlock = transform.Find("bloco").GetComponent<DPEntity>();

        dpe = GetComponent<DPEntity>();
        player = DPEngine.GetInstance("Player");
        Destino = realBlock.transform.position;
        // The block starts at the offset origin and only reaches its placed position while the
        // player is near.
        Origem = Destino + OrigemOffset;
        realBlock.transform.position = Origem;
    }
    void Update()
    {
        if (player == null) return;
        // The timer resets only when the overlap state changes, so each reversal restarts the full
        // ease from the far endpoint.
        if (dpe.CollideTypes(tipos, dpe.x, dpe.y) != null)
        {
            if (ativa == false)
            {
                timer = 0;
                GetComponent<AudioSource>().Play();
            }
            ativa = true;
        }
        else
        {
            if (ativa == true)
            {
                timer = 0;
                GetComponent<AudioSource>().Play();
            }
            ativa = false;
        }

        if (ativa)
        {
            MoveParaDestino();
        }
        else
        {
            MoveParaOrigem();
        }
    }

    void MoveParaDestino()
    {
        timer += Time.deltaTime;
        // v goes from 0 to 1 over time seconds, for example 1.5 of 3 gives 0.5 before easing. Past
        // time the block is set exactly on the endpoint.
        float v = timer / time;
        if (timer > time)
        {
            realBlock.transform.position = Destino;
        }
        else
        {
            realBlock.transform.position = Vector3.Lerp(Origem, Destino, func(v));
        }
    }

    void MoveParaOrigem()
    {
        timer += Time.deltaTime;
        float v = timer / time;
        if (timer > time)
        {
            realBlock.transform.position = Origem;
        }
        else
        {
            realBlock.transform.position = Vector3.Lerp(Destino, Origem, func(v));
        }
    }
    void OnDrawGizmos()
    {
        // Marks the block's origin with a sphere of radius 8.
        Gizmos.DrawWireSphere(transform.Find("bloco").transform.position + OrigemOffset, 8);
    }
}
