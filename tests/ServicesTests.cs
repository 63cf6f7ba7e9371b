using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class ServicesTests {
	static GameManager Manager() {
		var gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.FadeImage = new GameObject("Fade").AddComponent<Image>();
		return gm;
	}

	static DPEntity Entity(string name, string type, int w, int h, float x, float y) {
		var e = new GameObject(name).AddComponent<DPEntity>();
		e.type = type;
		e.SetHitbox(w, h, w / 2, h / 2);
		e.transform.position = new Vector3(x, y, 0);
		return e;
	}

	[Fact]
	public void SoundPlayPicksClipNAndSkipsABusyVoice() {
		Host.NewScene();
		var sfx = new GameObject("Sfx");
		var voices = new AudioSource[2];
		for (int i = 0; i < 2; i++) {
			var v = new GameObject("Voice" + i);
			v.transform.parent = sfx.transform;
			voices[i] = v.AddComponent<AudioSource>();
		}
		sfx.AddComponent<DPSfxManager>();
		var gm = Manager();
		gm.Sounds = new AudioClip[3];
		for (int i = 0; i < 3; i++)
			gm.Sounds[i] = AudioClip.Create("s" + i, 44100, 1, 44100, false);
		Host.Frame();
		gm.SoundPlay(2);
		gm.SoundPlay(1);
		gm.SoundPlay(0);
		Assert.Equal(new[] { gm.Sounds[2] }, voices[0].played);
		Assert.Equal(new[] { gm.Sounds[1] }, voices[1].played);
		Host.Seconds(1.1f);
		gm.SoundPlay(0);
		Assert.Equal(new[] { gm.Sounds[2], gm.Sounds[0] }, voices[0].played);
	}

	[Fact]
	public void FadesEndOpaqueOrClearInScaledTimeAndFlashEndsClear() {
		Host.NewScene();
		var gm = Manager();
		Host.Frame();
		Time.timeScale = 0.5f;
		gm.CreateFadeOut(0.5f);
		Host.Seconds(0.6f);
		Assert.True(gm.FadeImage.color.a < 1f);
		Host.Seconds(0.5f);
		Assert.Equal(Color.black, gm.FadeImage.color);
		Time.timeScale = 1f;
		gm.CreateScreenFlash(0.1f, Color.red);
		Assert.Equal(Color.red, gm.FadeImage.color);
		Host.Seconds(0.2f);
		Assert.Equal(new Color(1, 0, 0, 0), gm.FadeImage.color);
		gm.CreateFadeImageInOut(0.2f);
		Host.Seconds(0.1f);
		Assert.True(gm.FadeImage.color.a > 0.9f);
		Host.Seconds(0.15f);
		Assert.Equal(0f, gm.FadeImage.color.a);
	}

	[Fact]
	public void CamShake2MovesTheCameraAndItSettlesBack() {
		Host.NewScene();
		Random.InitState(1);
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<CamShake>();
		cam.transform.localPosition = new Vector3(0, 0, -10);
		var gm = Manager();
		Host.Frame();
		gm.CreateCamShake2(0, 5, 0.3f);
		float moved = 0;
		for (int i = 0; i < 15; i++) {
			Host.Frame();
			moved = Mathf.Max(moved, Mathf.Abs(cam.transform.localPosition.x) + Mathf.Abs(cam.transform.localPosition.y));
		}
		Assert.True(moved >= 1);
		Host.Seconds(0.5f);
		Assert.Equal(new Vector3(0, 0, -10), cam.transform.localPosition);
	}

	[Fact]
	public void LoadLevelShowsTheLoadScreenThenEndsWithTheLevelActive() {
		Host.NewScene();
		var loader = new GameObject("Loader").AddComponent<DPLoadScreen>();
		var old = new GameObject("Old");
		Host.Frame();
		DPLoadScreen.Instance.LoadLevel("FaseBase", false, "LoadScreen");
		Host.Frame();
		Assert.Equal("LoadScreen", SceneManager.GetActiveScene().name);
		Assert.True(old == null);
		Host.Frame(2);
		Assert.Equal("FaseBase", SceneManager.GetActiveScene().name);
		Assert.True(loader != null && DPLoadScreen.Instance == loader);
	}

	[Fact]
	public void EnemyLifeCountsOneHitPerHitboxActivationAndDiesOnce() {
		Host.NewScene();
		var enemy = Entity("Enemy", "enemy", 16, 16, 0, 0).gameObject;
		var life = enemy.AddComponent<EnemyLife>();
		life.HitPointsCurrent = 3;
		life.DeathWaitTime = 0.5f;
		int hits = 0, deaths = 0;
		life.OnEnemyHit += () => hits++;
		life.OnEnemyDeath += () => deaths++;
		var attack = Entity("Hitbox", "", 8, 8, 4, 0).gameObject.AddComponent<PlayerAttackHitbox>();
		attack.Ativa();
		Host.Frame(5);
		Assert.Equal(2, life.HitPointsCurrent);
		attack.Desativa();
		Host.Frame();
		attack.Ativa();
		Host.Frame(5);
		enemy.SendMessage("ActivateStomp");
		Assert.Equal((0, 3, 1), (life.HitPointsCurrent, hits, deaths));
		attack.Desativa();
		Host.Frame();
		attack.Ativa();
		enemy.SendMessage("ActivateStomp");
		Host.Frame();
		Assert.Equal((0, 3, 1), (life.HitPointsCurrent, hits, deaths));
		Host.Seconds(0.5f);
		Assert.True(enemy == null);
	}

	[Fact]
	public void EnemyHurtPlayerHurtsOnlyThroughTheLifeHitbox() {
		Host.NewScene();
		var player = Entity("Player", "player", 16, 32, 0, 16);
		player.gameObject.AddComponent<PlatformController>().useGravity = false;
		var pl = player.gameObject.AddComponent<PlayerLife>();
		var lifeHitbox = Entity("LifeHitbox", "LifeHitbox", 4, 4, 0, 28);
		lifeHitbox.transform.parent = player.transform;
		lifeHitbox.gameObject.AddComponent<PlayerLifeHitbox>();
		var enemy = Entity("Enemy", "enemy", 8, 8, 6, 6);
		var anim = enemy.gameObject.AddComponent<Animator>();
		var ehp = enemy.gameObject.AddComponent<EnemyHurtPlayer>();
		ehp.parent = enemy;
		ehp.HurtDamage = 2;
		Host.Frame(10);
		Assert.Equal(10, pl.HitPointsCurrent);
		enemy.transform.position = new Vector3(2, 28, 0);
		Host.Frame(10);
		Assert.Equal(8, pl.HitPointsCurrent);
		Assert.True(anim.WasTriggered("Hurt"));
	}

	[Fact]
	public void CheckZonesMarksOnlyTheCornerZonePaintedOverATenth() {
		Host.NewScene();
		var go = new GameObject("Reco");
		go.SetActive(false);
		var reco = go.AddComponent<MousePaintPatternReco>();
		var px = new Color32[50 * 50];
		for (int y = 40; y < 50; y++)
			for (int x = 0; x < 10; x++)
				px[x + y * 50] = new Color32(0, 0, 0, 255);
		// Exactly a tenth of the bottom right zone: not more.
		for (int x = 40; x < 50; x++)
			px[x] = new Color32(0, 0, 0, 255);
		var tex = new Texture2D(50, 50);
		tex.SetPixels32(px);
		var checkZones = typeof(MousePaintPatternReco).GetMethod("CheckZones", BindingFlags.NonPublic | BindingFlags.Instance);
		var zones = (int[,])checkZones.Invoke(reco, new object[] { new PixelMask(tex, 0, 0), 5u });
		Assert.Equal(1, zones[0, 0]);
		int sum = 0;
		foreach (int z in zones)
			sum += z;
		Assert.Equal(1, sum);
	}
}
