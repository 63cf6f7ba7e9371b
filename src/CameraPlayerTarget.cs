using UnityEngine;
using System.Collections.Generic;

public class CameraPlayerTarget : MonoBehaviour {

    private PlatformController pc;

    public DPEntity targetEntity;
    private Vector3 destino;

    public float MaxDistance = 64;
    /// <summary>
    /// Beyond this vertical gap the aim snaps its y to the player even mid-air.
    /// </summary>
    public float MaxHeightDifference = 100; //Se a diferenca de altura for maior que isso, a camera nao vai segui-lo mais
    private float freeFallTime = 0;
    public float freeFallTimer = 1; //Tempo para espera o personagem pular para mudar a mira

    public float camInfluenceFactor = 64;//O numero a multiplicar o camInfluence
    private Vector3 camInfluence = new Vector3(0, 0);

    private bool lastDirectionIsRight = true;

    /// <summary>
    /// Holds the last numFiltrar samples for the moving average in Filter.
    /// </summary>
    LinkedList<Vector3> last = new LinkedList<Vector3>();

    int numFiltrar = 5;

    void Awake()
    {        
        Messenger.AddListener<float>("AddCamInfluence",AddCamInfluence);
        Messenger.AddListener<Vector3>("AddCamInfluenceVec", AddCamInfluenceVec);
        Messenger.AddListener("ResetCamFreeTime", ResetCamFreeTime);
    }

    /// <summary>
    /// Grau em que a camera vai se mover em direcao f     
    /// </summary>
    void AddCamInfluence(float dir)
    {
        // Angle in degrees, 0 pointing right and 90 up; each call adds a unit vector, so several
        // calls this step add up.
        dir *= Mathf.Deg2Rad;
        Vector3 v = new Vector3(Mathf.Cos(dir), Mathf.Sin(dir), 0);
        camInfluence += v;
    }
    /// <summary>
    /// Soma um vetor na posicao da mira
    /// </summary>
    void AddCamInfluenceVec(Vector3 dir)
    {
        camInfluence += dir;
    }

    // Use this for initialization
    void Start()
    {
        pc = targetEntity.GetComponent<PlatformController>();
        destino = this.transform.position;
    }

    void FixedUpdate()
    {
        // Any ground contact clears the air timer, so the y only lags during a jump shorter than
        // freeFallTimer.
        if (pc.OnGround)
        {
            ResetCamFreeTime();
        }
        else
        {
            freeFallTime += Time.deltaTime;
        }

        float heightDifference = Mathf.Abs(targetEntity.centerY - destino.y);
        float sideDifference = Mathf.Abs(targetEntity.centerX - destino.x);

        bool bigStomp = false;
        // A fast downward fall that is not a stomp follows once the aim is more than 10 units
        // above or below.
        if (pc.onStomp == false && pc.onFall == true && pc.Velocity.y < 0)
        {
            bigStomp = heightDifference > 10;
        }

        if (freeFallTime > freeFallTimer || heightDifference > MaxHeightDifference || bigStomp)
        {
            const float offsetUp = 0;
            const float offsetDown = 0;
            // While airborne and none of the triggers fire, destino.y keeps its old value so small
            // jumps do not move the camera.
            destino.y = targetEntity.centerY + ((pc.Velocity.y) < 0 ? offsetDown : offsetUp);
        }
        else if (pc.OnGround)
        {
            destino.y = targetEntity.centerY;
        }

        //Direciona para direcao, mantem a ultima caso nao tenha nenhum
        if (pc.FACING_DIR > 0)
        {
            // Aim leads MaxDistance ahead in the facing direction; with no facing the last
            // direction is kept.
            destino.x = Mathf.RoundToInt(targetEntity.centerX + MaxDistance);
            lastDirectionIsRight = true;
        }
        else if (pc.FACING_DIR < 0)
        {
            destino.x = Mathf.RoundToInt(targetEntity.centerX - MaxDistance);
            lastDirectionIsRight = false;
        }
        else if (lastDirectionIsRight == true)
        {
            destino.x = Mathf.RoundToInt(targetEntity.centerX + MaxDistance);
        }
        else
        {
            destino.x = Mathf.RoundToInt(targetEntity.centerX - MaxDistance);
        }

        //Mira
        Vector3 mira = destino;
        mira.x = Mathf.RoundToInt(destino.x + camInfluence.x * camInfluenceFactor);
        mira.y = Mathf.RoundToInt(destino.y + camInfluence.y * camInfluenceFactor);

        transform.position = mira;
        Debug.DrawLine(destino - 12 * Vector3.right, destino + 12 * Vector3.right, Color.green);
        Debug.DrawLine(destino - 12 * Vector3.up, destino + 12 * Vector3.up, Color.green);
        // Influence only lasts one physics step; events must resend it to keep the nudge.
        camInfluence.x = camInfluence.y = 0;
    }
    Vector3 Filter(Vector3 p)
    {
        Vector3 r = new Vector3(0, 0, 0);
        last.AddLast(p);
        

        if (last.Count > numFiltrar)
        {
            last.RemoveFirst();
        }

        foreach (Vector3 v in last)
        {
            r += v;
        }
        
        // Average of up to numFiltrar samples; never divides by zero since a sample is added
        // first.
        return r / last.Count;
    }

    void OnDrawGizmo()
    {
    }

    public void ResetCamFreeTime()
    {
        freeFallTime = 0;
    }
}
