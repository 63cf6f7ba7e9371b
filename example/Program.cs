// The example run: builds the level of Level.cs on the stand-in's loop and plays it as a player
// would (walk right, jump, shoot every piece of trash, paint a stroke with the mouse, swim) until the
// end of the game loads "menu". It prints each event as the game raises it, and once a second where
// the player and the camera are.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	static PlatformController pc;
	static UILixoCounter counter;
	static int lixo, second, shots;

	static void Say(string text) {
		Console.WriteLine(string.Format("[{0,5:0.00}s] {1}", Time.unscaledTime, text));
	}

	static string P(Vector3 v) {
		return string.Format("({0:0}, {1:0})", v.x, v.y);
	}

	/* Runs frames until done() or maxSeconds, printing the trash count when it changes and the positions once a second */
	static void Until(Func<bool> done, float maxSeconds) {
		float end = Time.unscaledTime + maxSeconds;
		while (!done() && Time.unscaledTime < end) {
			Host.Frame();
			if (counter != null && counter.currentLixo != lixo)
				Say("trash collected: " + (lixo = counter.currentLixo) + "/3");
			if (pc != null && (int)Time.unscaledTime > second) {
				second = (int)Time.unscaledTime;
				Say("player at " + P(pc.transform.position) + ", camera at " + P(Camera.main.transform.position));
			}
		}
	}

	public static void Main() {
		Host.NewScene("FaseBase");
		UnityEngine.Random.InitState(6);
		SceneManager.sceneLoaded += (s, m) => Say("scene loaded: \"" + s.name + "\"");
		pc = Level.Build();
		PlayerShoot shoot = pc.GetComponent<PlayerShoot>();
		PlayerPaint paint = pc.GetComponent<PlayerPaint>();
		counter = UnityEngine.Object.FindObjectOfType<UILixoCounter>();
		pc.OnHitGround += () => Say("landed at " + P(pc.transform.position));
		pc.OnJumpAction += () => Say("jump from " + P(pc.transform.position));
		shoot.OnShoot += () => Say(string.Format("shot {0}, charge {1:0.00}", ++shots, shoot.CurrentCharge));
		counter.OnGameEnd += () => Say("the counter ends the game");
		pc.GetComponent<CheckPointPlayer>().OnCheckpointEnter += e => Say("checkpoint saved at " + P(e.transform.position));
		GameObject.Find("Water").GetComponent<TriggerZone>().OnEnter += (n, e) => Say(e.name + " enters the water");
		paint.OnMouseEnter += () => Say("cursor enters the paint surface");
		paint.OnMouseStartPaint += () => Say("stroke starts, paint " + paint.PaintAmount);
		paint.OnMouseEndPaint += () => Say("stroke ends, paint " + paint.PaintAmount);
		paint.OnPaintRemoveStart += () => Say("stroke fades, paint " + paint.PaintAmount);
		paint.OnPaintRemoveEnd += () => Say("stroke gone, paint " + paint.PaintAmount);
		Say("level built: player at " + P(pc.transform.position) + ", 3 pieces of trash, scene \"" + SceneManager.GetActiveScene().name + "\"");

		// Keys of cInput's default table: Right = RightArrow, Jump = Space, Use = X, Action = Mouse0.
		Until(() => pc.OnGround, 2);
		Say("walk right");
		Host.Press(KeyCode.RightArrow);
		Until(() => pc.transform.position.x >= 140, 5);
		Host.Press(KeyCode.Space);
		Host.Frame(5);
		Host.Release(KeyCode.Space);
		Until(() => pc.OnGround && pc.transform.position.x >= 200, 5);
		Host.Release(KeyCode.RightArrow);

		Say("shoot (hold Use)");
		Host.Press(KeyCode.X);
		Until(() => counter.currentLixo == 3, 20);
		Host.Release(KeyCode.X);

		Say("paint a stroke with the mouse on the surface");
		Host.MousePosition = Level.ToScreen(470, 170);
		Host.Frame(2);
		Host.Press(KeyCode.Mouse0);
		for (int i = 0; i <= 20; i++) {
			Host.MousePosition = Level.ToScreen(470 + 5 * i, 170 + 2 * i);
			Until(() => false, 1f / 30f);
		}
		Host.Release(KeyCode.Mouse0);
		Until(() => false, 0.1f);
		Host.MousePosition = Level.ToScreen(470, 300);
		Until(() => paint.PaintAmount == paint.MaxPaintAmount, 4);

		Say("walk into the water");
		Host.Press(KeyCode.RightArrow);
		Until(() => pc.isTopDown, 5);
		Host.Release(KeyCode.RightArrow);

		Until(() => SceneManager.GetActiveScene().name == "menu", 30);
		pc = null;
		Host.Frame();
		Say("active scene: \"" + SceneManager.GetActiveScene().name + "\"");
	}
}
