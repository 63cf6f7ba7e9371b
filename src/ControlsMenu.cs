using UnityEngine;

/// <summary>
/// Controls screen of the pause menu, shown and hidden by Animator triggers as PauseMenu is.
/// </summary>
public class ControlsMenu : MonoBehaviour
{
	/* The reference to the Animator */
	private Animator anim;

	/* The reference to the CanvasGroup */
	private CanvasGroup cg;

	/* Whether the controls screen is shown */
	public bool DisplayingControlMenu { get; private set; }

	void Awake()
	{
		this.anim = base.GetComponent<Animator>();
		this.cg = base.GetComponent<CanvasGroup>();
	}

	public void ShowConfigControls()
	{
		this.anim.SetTrigger("MenuIn");
		this.cg.interactable = true;
		DisplayingControlMenu = true;
	}

	public void HideConfigControls()
	{
		this.cg.interactable = false;
		this.anim.SetTrigger("MenuOut");
		DisplayingControlMenu = false;
	}
}
