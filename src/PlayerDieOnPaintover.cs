/*
 * Triggers the player's death when Collide finds "level" at the entity's position, once per life.
 */
using UnityEngine;

public class PlayerDieOnPaintover : MonoBehaviour
{

    PlayerLife pl;
    DPEntity dpe;
    bool ativo = true;

    void Awake()
    {
        pl = GetComponent<PlayerLife>();
        dpe = GetComponent<DPEntity>();

        pl.OnPlayerRespawn += HandleOnPlayerRespawn;


    }

    void HandleOnPlayerRespawn()
    {
        ativo = true;
    }
	
	void LateUpdate () {

        if (ativo && dpe.Collide("level", dpe.x, dpe.y) != null)
        {
            Debug.Log("morreu com tinta " + gameObject.name);
            // Cleared first so later frames skip the check until OnPlayerRespawn re-arms it.
            ativo = false;
            pl.PlayerDeathTouch();
        }

	}
}
