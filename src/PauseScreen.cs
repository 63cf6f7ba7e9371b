using UnityEngine;
using System.Collections;

/// <summary>
/// Freezes Time.timeScale after a delay and reports fade progress; timing uses unscaled time so the
/// fades still run while the scale is zero.
/// </summary>
public class PauseScreen : MonoBehaviour
{
	/* Called when the pause starts */
	public event onPauseEvent OnPause;

	/* Called every frame with the pause transition progress */
	public event onPauseEvent2 OnPausing;

	/* Guarda o timeScale antes de pausar */
	private float timeScale;

	/* Guarda se está pausado */
	public bool isPaused;

	/* Indica se a transição de pause e unpause estão completas */
	private bool transitionComplete = true;

	public delegate void onPauseEvent();

	public delegate void onPauseEvent2(float perc);

	public float pauseDelay = 0.3f;

	public float pauseDuration = 1.0f;

	public float unpauseDuration = 1.0f;

	/* Called on finish of the unpause transition */
	public event onPauseEvent OnUnpause;

	/* Called every frame with the unpause transition progress */
	public event onPauseEvent2 OnUnpausing;

	/* Called to check if the animation is finished */
	public bool isReady()
	{
		return transitionComplete;
	}


	private void Start()
	{
		isPaused = false;
	}
	
	/* Executa Pause */
	public void Pause ()
	{
		/* Dispara o evento de OnPause se houver */
		if (OnPause != null)
			OnPause();
			
		// Coroutines started by name can only be stopped by name, so the string must match the
		// method.
		StopCoroutine("doPause");
		StopCoroutine("doUnpause");
		// OnPause fires before the delay, so the menu appears up to pauseDelay seconds before time
		// actually stops.
		StartCoroutine("doPause");
	}

	/* Executa Unpause */
	public void Unpause ()
	{
		StopCoroutine("doPause");
		StopCoroutine("doUnpause");
		StartCoroutine("doUnpause");
	}

	/* Executa a corotina de Pause, gerenciando os tempos e promovendo o efeito */
	IEnumerator doPause ()
	{
		// Blocks new Esc input through isReady until the fade ends.
		transitionComplete = false;
		yield return new WaitForSeconds(pauseDelay);

		/* Guarda a escala antiga */
		timeScale = Time.timeScale;

		/* Zera a escala de tempo */
		Time.timeScale = 0f;

		/* Guarda que está pausado */
		isPaused = true;

		float startTime = Time.unscaledTime;

		float fadeEndTime = Time.unscaledTime + this.pauseDuration;

		while (Time.unscaledTime <= fadeEndTime)
		{
			float elapsedTime = Time.unscaledTime - startTime;

			// Can slightly exceed 1 on the last frame, e.g. 1.02 for a 1 s fade checked 1.02 s in;
			// a zero duration divides by zero.
			float perc = elapsedTime / this.pauseDuration;

			if(OnPausing != null)
				OnPausing(perc);

			yield return null;
		}

		transitionComplete = true;
	}

	/* Executa a corotina de Unpause, gerenciando os tempos e promovendo o efeito */
	IEnumerator doUnpause ()
	{
		// Time stays frozen for the whole unpause fade and is restored only at its end.
		transitionComplete = false;

		float startTime = Time.unscaledTime;

		float fadeEndTime = Time.unscaledTime + this.unpauseDuration;

		while (Time.unscaledTime <= fadeEndTime)
		{
			float elapsedTime = Time.unscaledTime - startTime;

			float perc = elapsedTime / this.unpauseDuration;

			if(OnUnpausing != null)
				OnUnpausing(perc);

			yield return null;
		}

		/* Volta o valor antigo. */
		Time.timeScale = timeScale;

		/* Guarda que não está pausado. */
		isPaused = false;

		/* Dispara o evento de OnUnpause se houver */
		if (OnUnpause != null)
			OnUnpause();

		transitionComplete = true;
	}
}
