/*
 * Each frame, tests the player against "checkpoint" entities and raises enter, stay and exit
 * events. A newly touched checkpoint is activated by SendMessage and the previous one is
 * deactivated. ReposicionaJogador is called by name and moves the player to the saved checkpoint,
 * or to the spawn position if none is saved.
 */
using UnityEngine;

public class CheckPointPlayer : MonoBehaviour {

	public DPEntity savedCheckpoint;
	DPEntity checkpoint;

	public delegate void onCheckpointEvent(DPEntity dpe);
	public event onCheckpointEvent OnCheckpointEnter;
	public event onCheckpointEvent OnCheckpointStay;
	public event onCheckpointEvent OnCheckpointExit;

	DPEntity dpe;
	Vector3 startPosition;
	Vector3 offset = new Vector3(0f,0f,0f);


	void Start () {
		dpe = GetComponent<DPEntity>();
		startPosition = dpe.transform.position;
	}

	void ReposicionaJogador () {
		if (savedCheckpoint == null) {
			dpe.transform.position = startPosition + offset;
			Debug.Log ("checkpoint null");
		} else
			dpe.transform.position = savedCheckpoint.transform.position + offset;
	}


	void Update () {
		DPEntity col = dpe.Collide ("checkpoint", dpe.x, dpe.y);
		if (col != null) {
			// Coming back to the checkpoint that is already saved raises Stay, not Enter, and
			// leaves checkpoint null, so leaving it again raises no Exit.
			if (savedCheckpoint != col) {
				if (OnCheckpointEnter != null)
					OnCheckpointEnter(dpe);
				if (savedCheckpoint != null)
					savedCheckpoint.SendMessage ("DesativaCheckPoint");
				checkpoint = col;
				checkpoint.SendMessage ("AtivaCheckPoint");
				savedCheckpoint = checkpoint;
			} else {
				if (OnCheckpointStay != null)
					OnCheckpointStay (dpe);
			}
		} else {
			if (checkpoint != null) {
				if (OnCheckpointExit != null)
					OnCheckpointExit(dpe);
				checkpoint = null;
			}

		}
	}
}
