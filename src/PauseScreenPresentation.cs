using UnityEngine;

/// <summary>
/// Links PauseScreen events to the pause menu and cursor, and maps Esc to toggling pause.
/// </summary>
public class PauseScreenPresentation : MonoBehaviour
{
	/* Reference to the pause screen functionalities */
	private PauseScreen ps;

	/* The PauseMenu's reference for this level */
	public PauseMenu PauseUI;

	/* The ControlsMenu's reference for this level */
	public ControlsMenu ControlsUI;

	/* Guarda se o Cursor estava visivel ou não */ 
	private bool lastCursorState;


	/// <summary>
	/// Subscribes in Start, so a PauseScreen must be on the same object.
	/// </summary>
	void Start()
	{
		/* Gets the PauseScreen reference */
		ps = GetComponent<PauseScreen>();

		/* Assigns the event to the pause screen functionality */
		ps.OnPause += HandleOnPause;

		/* Assigns the event to the pause screen functionality */
		ps.OnUnpause += HandleOnUnpause;
	}

	/* Handle do evento OnUnpause da tela de Pause */
	void HandleOnUnpause ()
	{
		/* Esconde o menu de pause */
		PauseUI.HidePauseMenu();

		/* Caso a tela de controles esteja visivel, desliga-a */
		if (ControlsUI.DisplayingControlMenu)
			ControlsUI.HideConfigControls();

		/* Restaura visibilidade do cursor */
		Cursor.visible = lastCursorState;
	}

	/* Handle do evento OnPause da tela de Pause */
	void HandleOnPause ()
	{
		/* Mostra o menu de pause */
		PauseUI.ShowPauseMenu();

		/* Guarda o estado do cursor */ 
		this.lastCursorState = Cursor.visible;
		
		/* Mostra o cursor */
		Cursor.visible = true;
	}

	/* Update is called once per frame */
	void Update ()
	{
		/* Caso a transição seja completa e a tecla ESC seja pressionada... */
		if (ps.isReady() && Input.GetKeyDown(KeyCode.Escape))
		{
			/* Caso esteja pausado, despausa o jogo */
			if (ps.isPaused)
				ps.Unpause();

			/* Caso contrário, pausa o jogo */
			else
				ps.Pause();
		}
	}

	/// <summary>
	/// Intended for a resume button; does nothing if time has not yet been frozen.
	/// </summary>
	public void ResumeGame ()
	{
		/* Caso esteja realmente pausado, despausa */
		if (ps.isPaused)
			ps.Unpause();
	}
}
