using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pause menu panel driven by Animator triggers; interactable gates input while hidden.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	/* The reference to the Animator */
	private Animator anim;

	/* The reference to the CanvasGroup */
	private CanvasGroup cg;

	/* Stores the parent button that called this menu */
	public GameObject parentButton;

    /* The reference to the default button selected on screen enter */
    [SerializeField] private GameObject defaultButton;

	/// <summary>
	/// Animator and CanvasGroup must sit on this same object.
	/// </summary>
	void Awake()
	{
		/* Gets the reference to the Animator */
		this.anim = base.GetComponent<Animator>();

		/* Gets the reference to the CanvasGroup */
		this.cg = base.GetComponent<CanvasGroup>();
	}

	/* 
	 * Shows the pause menu screen
	 */
	public void ShowPauseMenu()
	{
		/* Plays the screen birth animation */
		this.anim.SetTrigger("MenuIn");

		/* Enables menu interaction with the user */
		this.cg.interactable = true;
	}

	/* 
	 * Hides the pause menu screen
	 */
	public void HidePauseMenu()
	{
		/*Disable screen hit detection */
		this.cg.interactable = false;

		/* Calls the screen death animation */
		this.anim.SetTrigger("MenuOut");
	}

	/* 
	 * Disables the menu's collider on controls' screen enter
	 */
	public void OnDisplayControlsFix()
	{
		/*Disable screen hit detection */
		this.cg.interactable = false;
	}

	/* 
	 * Enables the menu's collider on controls' screen death
	 */
	public void OnHideControlsFix()
	{
		/*Enable screen hit detection */
		this.cg.interactable = true;
	}
}
