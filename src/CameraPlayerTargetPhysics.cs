/*
 * Moves the camera toward a target point held ahead of the followed entity in its facing
 * direction, and keeps the camera's height fixed during short airborne spells. Start reads the
 * entity's PlatformControllerPhysics, whose OnGround and FACING_DIR drive LateUpdate, so
 * targetEntity must be assigned before Start. Offsets received through the Messenger listeners
 * registered in Awake add up in camInfluence. LateUpdate applies them once, scaled, and then
 * clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraPlayerTargetPhysics : MonoBehaviour {
	PlatformControllerPhysics pc;
	public Transform targetEntity;
	public float MaxDistance = 2;
	public float MaxHeightDifference = 3;
    public float freeFallTimer = 1f;
    private Vector3 destino;

    public float camInfluenceFactor = 1;
    public float smooth = 15;
    private float freeFallTime = 0;
    
    /// <summary>
    /// Sum of the offsets received since the last LateUpdate. It is zeroed at the end of every
    /// LateUpdate, so each offset affects only one frame.
    /// </summary>
    private Vector3 camInfluence = new Vector3(0, 0);
    private float lastY;
    private bool lastDirectionIsRight = true;
    
    private LinkedList<Vector3> last = new LinkedList<Vector3>();
    private int numFiltrar = 50;

    void Awake()
    {
        Messenger.AddListener<float>("AddCamInfluence", AddCamInfluence);
        Messenger.AddListener<Vector3>("AddCamInfluenceVec", AddCamInfluenceVec);
        Messenger.AddListener("ResetCamFreeTime", ResetCamFreeTime);
    }

    /// <summary>
    /// Turns an angle in degrees into a unit vector in the XY plane and adds it to the pending
    /// offset. For example, 90 gives roughly (0, 1, 0).
    /// </summary>
    void AddCamInfluence(float dir)
    {
        dir *= Mathf.Deg2Rad;
        Vector3 d_camInfluence = new Vector3(Mathf.Cos(dir), Mathf.Sin(dir), 0);
        camInfluence += d_camInfluence;
    }

    void AddCamInfluenceVec(Vector3 dir)
    {
        camInfluence += dir;
    }

    // Use this for initialization
    void Start () {
		pc = targetEntity.GetComponent<PlatformControllerPhysics> ();
		// Starting destino at the camera's own position means the first heightDifference is
		// measured from where the camera already is.
		destino = transform.position;
	}


    void LateUpdate () {
        if (pc.OnGround)
            freeFallTime = 0;
        else
            freeFallTime += Time.deltaTime;


        float heightDifference = Mathf.Abs(targetEntity.position.y - destino.y);
        float xDifference = Mathf.Abs(targetEntity.position.x - destino.x);
        // The camera follows the entity's Y directly once the entity has been airborne longer than
        // freeFallTimer or the height gap exceeds MaxHeightDifference. Pushing freeFallTime past
        // the threshold keeps this mode until OnGround resets the timer.
        if (freeFallTime > freeFallTimer || heightDifference > MaxHeightDifference)
        {
            freeFallTime = freeFallTimer + 1f;
            destino.y = targetEntity.transform.position.y;
            lastY = destino.y;
        }
        else
        {
            // During the grace period Y updates only on the ground. A short jump keeps destino.y
            // at lastY, so the camera does not bob.
            if (pc.OnGround)
            {
                destino.y = targetEntity.position.y;
                lastY = destino.y;
            }
            else
                destino.y = lastY;
        }
		

		//Calculando la distancia hasta el destino manteniendo la altura en la coordenada Y
		if (pc.FACING_DIR > 0)
        {
            destino.x = targetEntity.transform.position.x + MaxDistance; // Camara siempre delante
			lastDirectionIsRight = true;
		}
		else if (pc.FACING_DIR < 0)
        {
            destino.x = targetEntity.transform.position.x - MaxDistance; // Camara siempre detras
			lastDirectionIsRight = false;
		}
		else
		{
			// When FACING_DIR is zero, the last nonzero direction picks the side.
			if (lastDirectionIsRight)
            {
                destino.x = targetEntity.transform.position.x + MaxDistance;
			}
			else
            {
                destino.x = targetEntity.transform.position.x - MaxDistance;
            }
		}
		



		Vector3 movimiento = Vector3.zero;
		// Both x and y were reassigned earlier this frame, so the offset does not build up in
		// destino across frames.
		destino += camInfluence * camInfluenceFactor;

        // The camera moves at most smooth * deltaTime units per frame without overshooting. For
        // example, smooth 15 at 60 fps gives 0.25 units.
        transform.position = Vector3.MoveTowards(transform.position, destino, smooth * Time.deltaTime);

        // Draws a green cross 2 units wide centred on destino, visible in the editor.
        Debug.DrawLine(destino - 1 * Vector3.right, destino + 1 * Vector3.right, Color.green);
        Debug.DrawLine(destino - 1 * Vector3.up, destino + 1 * Vector3.up, Color.green);
        camInfluence.x = camInfluence.y = 0;
    }
    
    Vector3 Filter(Vector3 p){
		Vector3 media = new Vector3 (0,0,0);
		
		last.AddLast (p);
        if (last.Count > numFiltrar) {
			last.RemoveFirst();
		}
		
		foreach(Vector3 v in last){
			media += v;
		}
        return media / last.Count;
    }

	void OnDrawGizmo(){
	}

    /// <summary>
    /// Sets the airborne timer back to zero, so the height-follow mode ends unless the height gap
    /// alone still triggers it.
    /// </summary>
    void ResetCamFreeTime()
    {
        freeFallTime = 0;
    }
}
