/*
 * Checks GameManager's screen effects on its FadeImage: fade-out, screen flash and fade in-out.
 * The fade-out runs in scaled time, so at time scale 0.5 a 0.5 s fade is still partial after 0.6
 * s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests {
	/// <summary>
	/// The effects tested here write to FadeImage, so the helper sets it before any call.
	/// </summary>
	static GameManager Manager() {
		var gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.FadeImage = new GameObject("Fade").AddComponent<Image>();
		return gm;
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
}
