/*
 * Forwards hits received by this child object to the PlayerLife component on its parent.
 */
using UnityEngine;

public class PlayerLifeHitbox : MonoBehaviour {


    PlayerLife pl;


	void Start () {
        pl = transform.parent.GetComponent<PlayerLife>();
    }

    void PlayerHit( EnemyHurtPlayer ehp )
    {
        pl.PlayerHit(ehp);
    }


}
