/*
 * A one-way platform that travels between two offsets from its start position, slowing near both
 * ends, and carries the player by making it a child object. Update moves it through its states.
 * FixedUpdate first releases a carried entity that no longer touches the platform's top, then
 * attaches the player if it is falling onto the platform. LateUpdate snaps the position to whole
 * units, and MoveBy keeps the fractions that snapping would drop. When the platform reaches B with
 * endState2 set to Stopped, it raises OnEnd.
 */
using UnityEngine;

[RequireComponent(typeof(DPEntity))]
[AddComponentMenu("DP2/Level Platform")]
public class PlataformaMove : MonoBehaviour {
    private DPEntity attachedEntity;
    private DPEntity entity;             
    /// <summary>
    /// Upward reach of the player probe in CheckCollision, in world units.
    /// </summary>
    private int HeightTolerance = 8;
    private DPEntity player;
    private Transform tranf;
    /// <summary>
    /// pontoA and pontoB are offsets from startPos, not world positions.
    /// </summary>
    public Vector3 pontoA = new Vector3(0, 100, 0);
    public Vector3 pontoB = new Vector3(0, 0, 0);
    public float speed = 50f;   
    private Animator anim;
    public AudioClip platformMove;
    public AudioClip platformEnd;
    private SpriteRenderer sp;
    public delegate void EndPlatform();
    public event EndPlatform OnEnd;

    public enum PlatformState 
    { 
        Stopped, 
        GoingToA, 
        GoingToB,
    }

    private int state = 0;
    private int endState = 0;
    private Vector3 startPos;
    private float _moveX;
    private float _moveY;

    /// <summary>
    /// At A the state becomes GoingToB, and at B it takes endState2: GoingToA makes it loop, and
    /// Stopped ends the motion.
    /// </summary>
    public PlatformState currentState = PlatformState.GoingToA;
    public PlatformState endState2 = PlatformState.GoingToA;
    /// <summary>
    /// Distance to either endpoint inside which the speed is scaled down.
    /// </summary>
    float distanceToReduceSpeed = 20;
	
	
    void Start()
    {
        tranf = transform;        
        anim = GetComponent<Animator>();
        entity = GetComponent<DPEntity>();
        entity.type = "OneWayPlatform";
        attachedEntity = null;
        // Replaced every FixedUpdate by CheckCollision's probe result.
        player = DPEngine.GetInstance("player");
        startPos = tranf.position;
    }
	
	public void SetColor(Color cor)
	{
		GetComponent<SpriteRenderer>().color = cor;
	}

    void LateUpdate()
    {
        // Rounding here loses no motion, because MoveBy carries the sub-unit remainder into later
        // frames.
        transform.position = new Vector3(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y), Mathf.RoundToInt(transform.position.z));
    }

    void Detach()
    {
        if (attachedEntity != null)
        {
            attachedEntity.transform.parent = null;
            attachedEntity = null;
        }
    }

    void CheckDetach()
    {
        // Probes one unit above. If the carried entity no longer overlaps there, it is unparented.
        if ((attachedEntity != null) && (entity.CollideWith(attachedEntity, entity.x, entity.y + 1) == null))
        {
            Detach();
        }
    }

    void CheckCollision()
    {
        player = entity.Collide("player", entity.x, entity.y + HeightTolerance);

        if (player != null)
        {
            PlatformController controller = player.GetComponent<PlatformController>();

            // Attaches only when the player is not rising and its bottom is not below the
            // platform's, so a player jumping up through the one-way platform is not grabbed.
            if ((controller.Velocity.y <= 0) && (player.bottom >= entity.bottom))
            {
                // Lifts the player one unit at a time until it stops overlapping.
                while (entity.CollideWith(player, entity.x, entity.y) != null)
                {
                    player.y += 1; 
                }
                // As a child, the player moves with the platform's Translate calls.
                player.transform.parent = gameObject.transform;
                attachedEntity = player;
            }
        }
    }

    static int sign(float value)
    {
        return value < 0 ? -1 : (value > 0 ? 1 : 0);
    }

    void FixedUpdate()
    {
        CheckDetach();
        CheckCollision();
    }

    void Update()
    {
        if (currentState == PlatformState.GoingToA)
        {
            anim.SetInteger("state", 1);
            Vector3 v3 = (pontoA + startPos) - tranf.position;
            Vector3 v32 = (pontoB + startPos) - tranf.position;

            // Within 2 units counts as arrival.
            if (v3.magnitude < 2)
            {
                state = 1;
                currentState = PlatformState.GoingToB;
            }
            else
            {
                // Each distance is clamped to 0.2 to 20 and divided by 20, and the smaller factor
                // wins. Example: 10 units from A and 50 from B gives min(0.5, 1) = 0.5, so half
                // speed.
                float mag = Mathf.Clamp(v3.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;
                float magb = Mathf.Clamp(v32.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;

                mag = Mathf.Min(mag, magb);

                // MoveTowards stops at the target, so the step never overshoots. Only the delta
                // goes to MoveBy.
                Vector3 v32m = Vector3.MoveTowards(tranf.position, pontoA + startPos, mag * speed * Time.deltaTime) - tranf.position;

                MoveBy(v32m.x, v32m.y);                
            }            
        }
        else if (currentState == PlatformState.GoingToB)
        {
            anim.SetInteger("state", 2);
            Vector3 v3 = (pontoB + startPos) - tranf.position;
            Vector3 v32 = (pontoA + startPos) - tranf.position;
            if (v3.magnitude < 2)
            {
                state = endState;
                currentState = endState2;
                if (endState2 == PlatformState.Stopped)
                {                    
                    anim.SetInteger("state", 0);
                    // OnEnd is raised only on arrival at B with a Stopped end state.
                    if (OnEnd != null)
                    {                        
                        OnEnd();
                    }
                    
                }                 
            }
            else
            {
                float mag = Mathf.Clamp(v3.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;
                float magb = Mathf.Clamp(v32.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;

                mag = Mathf.Min(mag, magb);

                Vector3 v32m = Vector3.MoveTowards(tranf.position, pontoB + startPos, mag * speed * Time.deltaTime) - tranf.position;

                MoveBy(v32m.x, v32m.y);
                
            }
        }
    }

    void MoveBy(float x, float y)
    {
        // Accumulates fractional steps. Example: 0.4 then 0.4 translates 0, then 1, leaving -0.2
        // in the remainder.
        _moveX += x;
        _moveY += y;

        x = Mathf.RoundToInt(_moveX);
        y = Mathf.RoundToInt(_moveY);

        _moveX -= x;
        _moveY -= y;

        tranf.Translate(x, y, 0);
    }

    void OnDrawGizmos()
    {
        // Drawn only in edit mode, marking the two endpoints with boxes the size of the entity.
        if (Application.isPlaying)
            return;

        Vector3 center = GetComponent<DPEntity>().Center;

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(center + pontoA, new Vector3(GetComponent<DPEntity>().width, GetComponent<DPEntity>().height, 1));
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireCube(center + pontoB, new Vector3(GetComponent<DPEntity>().width, GetComponent<DPEntity>().height, 1));
        Gizmos.DrawLine(center + pontoA, center + pontoB);
    }   
}
