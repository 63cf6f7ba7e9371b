using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Dialogue box that types a speaker's message out one character at a time; messages shown while
/// one is typing are queued through the exibindoTexto flag.
/// </summary>
public class MessageMenu : MonoBehaviour
{
	/* Guarda a referência para o Animator */
	private Animator anim;

	/* Guarda a referência para o Gerenciador de Eventos do Sistema */
	private EventSystem currentManager;

	/* Guarda a referência para o CanvasGroup */
	private CanvasGroup cg;

	/* Guarda se está mostrando a mensagem */
	private bool DisplayingMessage;

	/* A referência para o primeiro botão a ser selecionado */
	[SerializeField] private GameObject defaultButton;

	/* A refência para o texto do diálogo */
	[SerializeField] private Text text;

	/* A referência para a imagem do avatar */
	[SerializeField] private Image avatar;

	/* Guarda o estado do cursor para abreviar o 'DisplayingMessage' */
	private bool lastCursorState;

	/* Guarda se estamos exibindo um texto atualmente */
	private bool exibindoTexto;

	/* Guarda o tempo entre cada letra que aparece no texto */
	private float secondsPerChar = 1 / 60f;


	void Awake ()
	{
		/* Guarda a referência do Animator */
		anim = GetComponent<Animator>();

		/* Guarda a referência do CanvasGroup */
		cg = GetComponent<CanvasGroup>();

		/* Guarda a referência do Gerenciador de Eventos do Sistema */
		currentManager = FindObjectOfType<EventSystem>();
	}

	/* 
	 * Shows the message window
	 */
	public void ShowMessageWindow (string name, string text, Sprite avatar, MessageEvent startEvent = null, MessageEvent endEvent = null)
	{
		// Only the first message opens the window and saves the cursor state, so a queued second
		// message never overwrites the saved cursor visibility.
		if (!DisplayingMessage)
		{
			/* Anima o menu */
			anim.SetTrigger("MenuIn");
		
			/* Seta o botão que deve ser selecionado */
			currentManager.SetSelectedGameObject(defaultButton);

			/* Habilita a interação com o objeto */
			cg.interactable = true;

			/* Mostrando mensagem */
			DisplayingMessage = true;

			/* Setando estado do cursor */
			lastCursorState = Cursor.visible;
			
			/* Exibe o cursor */
			Cursor.visible = true;
		}

		/* Exibe a caixa de texto depois do tempo de entrada do menu */
		StartCoroutine(DisplayText(name, text, avatar, startEvent, endEvent));
	}


	/* 
	 * Exibe o texto
	 */
    IEnumerator DisplayText (string name, string txt, Sprite img, MessageEvent startEvent, MessageEvent endEvent)
	{
		/* Espera entre uma mensagem e outra caso já esteja exibindo */
		while (exibindoTexto)
		{
			// Polls each frame, so several waiting coroutines may all resume on the same frame
			// once the flag clears; order among them is not guaranteed.
			yield return null;
		}

		/* Diz que exibindo texto */
		exibindoTexto = true;

		/* Caso existam, executa os eventos */
		if (startEvent!=null) 
			startEvent();

		/* Limpa o texto anterior */
		text.text = string.Empty;

		/* Atribui imagem */
		this.avatar.sprite = img;

		/* Espera entra a entrada do menu e a exibiçao da caixa de mensagem */
		yield return new WaitForSeconds(0.1f);

        // The avatar and start event come before typing, and the end event fires only after the
        // full text plus a two second hold.
        yield return StartCoroutine(display(name, txt));

        yield return new WaitForSeconds(2f);

		if (endEvent != null)
			endEvent();

		// Clearing this flag releases the next queued message.
		exibindoTexto = false;
	}

    IEnumerator display (string name, string txt)
	{
		/* Guarda a quantidade de letras exibidas. Guarda o tamanho total do texto */
		int charNum = 0, textLength = txt.Length;

        // Name is bolded with rich text and put on its own line above the message.
        name = "<b>" + name + "</b>\n";

		// Uses <= so the last pass shows the whole string; an empty txt still runs once and shows
		// only the name. Each character takes at least one frame, so typing is capped by frame
		// rate.
		while (charNum <= textLength) 
		{
			/* Exibe o texto aumentando o número de letras */
			text.text = name + txt.Substring(0, charNum++); 

			/* Espera a próxima letra */
			yield return new WaitForSeconds (secondsPerChar);
		}
	}

	/* 
	 * Hides the message window
	 */
	public void HideMessageWindow ()
	{
		if (DisplayingMessage)
		{
			if (exibindoTexto)
			{
				// Stops every coroutine on this object, including queued messages, so their end
				// events never fire.
				StopAllCoroutines();
				exibindoTexto = false;
			}

			/* Não está mais mostrando mensagem */
			DisplayingMessage = false;

			/* Desabilita interação com o menu */
			cg.interactable = false;

			/* Anima o menu */
			anim.SetTrigger("MenuOut");

			/* Deseleciona o GameObject */
			currentManager.SetSelectedGameObject(null);

			/* Restaura o estado do cursor */
			Cursor.visible = lastCursorState;
		}
	}

	/* Delegate para método de evento de TextMessageWindow */
	public delegate void MessageEvent();
}
