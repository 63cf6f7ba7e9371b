/*
 * Drives the player's dust, jump and water particle effects: Start finds each child system, plays
 * it with emission off, and subscribes to controller and stomp events that emit fixed bursts;
 * Update turns the continuous walk and swim emitters on or off from the controller's state.
 */
using UnityEngine;

public class WalkParticles : MonoBehaviour {

	PlayerStomp ps;
	PlatformController pc;
	ParticleSystem walkPS;
	ParticleSystem jumpPS;
	ParticleSystem[] groundPS;
	ParticleSystem[] wallJumpPS;
	ParticleSystem[] slidePS;

	ParticleSystem waterInPS;
	ParticleSystem waterInDistPS;
	ParticleSystem waterMovePS;


	void Start () {

		pc = this.GetComponent<PlatformController>();
		ps = this.GetComponent<PlayerStomp>();

		waterInPS = transform.FindChild("ParticleMetaball").GetComponent<ParticleSystem>();
		// Systems are played once and left with emission disabled, so bursts come only from Emit
		// and continuous output only from toggling enableEmission.
		waterInPS.Play();
		waterInDistPS = transform.FindChild("ParticleMetaball/ParticleMetabalDistortion").GetComponent<ParticleSystem>();
		waterInDistPS.Play();
		waterMovePS = transform.FindChild("ParticleSwim").GetComponent<ParticleSystem>();
		waterMovePS.Play();
		waterMovePS.enableEmission = false;



		walkPS = transform.FindChild("particles/WalkParticles").GetComponent<ParticleSystem>();
		walkPS.Play();
		walkPS.enableEmission = false;

		jumpPS = transform.FindChild("particles/JumpParticles").GetComponent<ParticleSystem>();
		jumpPS.Play();
		jumpPS.enableEmission = false;


		// In each paired array, index 0 serves a negative dir and index 1 a zero or positive one.
		groundPS = new ParticleSystem[2];
		groundPS[0] = transform.FindChild("particles/GroundParticles1").GetComponent<ParticleSystem>();
		groundPS[1] = transform.FindChild("particles/GroundParticles2").GetComponent<ParticleSystem>();


		wallJumpPS = new ParticleSystem[2];
		wallJumpPS[0] = transform.FindChild("particles/WalljumpParticles1").GetComponent<ParticleSystem>();
		wallJumpPS[1] = transform.FindChild("particles/WalljumpParticles2").GetComponent<ParticleSystem>();

		slidePS = new ParticleSystem[2];
		slidePS[0] = transform.FindChild("particles/SlideParticles1").GetComponent<ParticleSystem>();
		slidePS[1] = transform.FindChild("particles/SlideParticles2").GetComponent<ParticleSystem>();



		groundPS[0].Play();
		groundPS[0].enableEmission = false;
		
		groundPS[1].Play();
		groundPS[1].enableEmission = false;
		
		
		wallJumpPS[0].Play();
		wallJumpPS[0].enableEmission = false;

		wallJumpPS[1].Play();
		wallJumpPS[1].enableEmission = false;
		
		
		slidePS[0].Play();
		slidePS[0].enableEmission = false;

		slidePS[1].Play();
		slidePS[1].enableEmission = false;
		

		pc.OnHitGround += NoChao;
		pc.OnWallJumpAction += HandlePcOnWallJumpAction;
		// Landing and the OnJumpTolera event share the same ground burst.
		pc.OnJumpTolera += NoChao;
		pc.OnSliding += HandlePcOnSliding;
		pc.OnJumpAction += Pulou;

		// PlayerStomp is optional, so stomp bounces reuse the jump burst only when that component
		// is present.
		if (ps != null)
			ps.OnStomp += Pulou;

	}

	void HandlePcOnSliding (int dir)
	{
		if ( dir < 0)
			slidePS[0].Emit(1);
		else
			slidePS[1].Emit(1);
		
	}

	void HandlePcOnWallJumpAction (int dir)
	{
		if (dir < 0)
			wallJumpPS[0].Emit(10);
		else
			wallJumpPS[1].Emit(10);
	}

	public void CaiuAgua() {
		// Emits a 50-particle burst on the metaball system and its distortion child together.
		waterInPS.Emit(50);
		waterInDistPS.Emit(50);
	}

	
	void Pulou () {
		jumpPS.Emit(10);
	}

	void NoChao() {
		groundPS[0].Emit(10);
		groundPS[1].Emit(10);
	}


	void Update () {

		// Walking dust needs the controller enabled, grounded and moving faster than 0.3
		// horizontally.
		if (pc.enabled && pc.OnGround && Mathf.Abs(pc.Velocity.x) > 0.3f)
			walkPS.enableEmission = true;
		else
			walkPS.enableEmission = false;

		// Swim particles use speed in any direction instead, but only while isTopDown is set.
		if (pc.enabled && pc.isTopDown && Mathf.Abs(pc.Velocity.magnitude) > 0.3f)
			waterMovePS.enableEmission = true;
		else
			waterMovePS.enableEmission = false;

	}
}
