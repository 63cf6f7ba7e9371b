/*
 * While "Use" is held, spawns a bullet whenever a shot is allowed and charge exceeds ShootCost,
 * then blocks shooting for 1/fireRate seconds and raises OnShootEnd when it reopens. Charge
 * refills at ChargeRecover per second, up to 1.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour {

	public delegate void shootdel();
	public event shootdel OnShoot;
	public event shootdel OnShootEnd;

	public GameObject bulletPrefab;
	PlatformController pc;

	public Transform OriginLeft;
	public Transform OriginRight;
	float bulletTimer;
	public float ShootSpeed = 350;
	public float ShootLife = 0.9f;

	public float CurrentCharge = 1;
	public float ShootCost = 0.1f;
	public float ChargeRecover = 0.5f;
	public float fireRate = 2;

	bool canShoot = true;

	void Start () {
		pc = GetComponent<PlatformController>();
		ObjectPool.CreatePool (bulletPrefab, 10);
	}
	
	void Update () {
		if (CurrentCharge > ShootCost
			&& canShoot && cInput.GetKey ("Use")) {
			CurrentCharge -= ShootCost;
			Shoot ();
			canShoot = false;
		}

		if (!canShoot) {
			bulletTimer += Time.deltaTime;
			if (bulletTimer > 1f/fireRate) {
				if (OnShootEnd != null)
					OnShootEnd ();
				canShoot = true;
				// Subtracting the period keeps the leftover time, so with fireRate 2 shots stay
				// 0.5 s apart even when frames overshoot.
				bulletTimer -= 1f/fireRate;
			}
		}

		CurrentCharge += ChargeRecover * Time.deltaTime;
		if (CurrentCharge > 1) {
			CurrentCharge = 1;
		}
	}

	void Shoot () {
		if (OnShoot != null)
			OnShoot ();
		GameManager.Instance.CreateCamShake2 (0, 1, 1f/fireRate);
		bool leftRight = pc.FACING_DIR < 0;
		float axishor = cInput.GetAxis ("Horizontal");

		// Held horizontal input overrides facing for where the bullet spawns and flies.
		if (axishor != 0) {
			leftRight = axishor > 0 ? false : true;
		}

		// Passes true when firing right, matching PlayerLife, which passes true when the hurter is
		// to the player's right.
		pc.DoKnockback(!leftRight,0.2f,1,0);
		var go = bulletPrefab.Spawn(leftRight ? OriginLeft.transform.position : OriginRight.transform.position ,Quaternion.identity);
		var wb = go.GetComponent<WaveBullet>();
		wb.Shoot(leftRight ? -1 : 1,ShootSpeed,ShootLife);
	}
}
