/*
 * Holds paint settings and a clamped paint amount, and relays cursor and painting notifications as
 * events. Awake registers this component with the camera's MouseCursorJoystick. Start then turns
 * drawing on it on or off from podeDesenhar, and AtivaDesenho and DesativaDesenho change that
 * state later while raising their events. Only MouseEnter and MouseExit also notify the cursor;
 * the other public methods just raise their event.
 */
using UnityEngine;

public class PlayerPaint : MonoBehaviour {

	public delegate void PaintEvent();
	public event PaintEvent OnPaintActivate;
	public event PaintEvent OnPaintDeactivate;
	public event PaintEvent OnMouseEnter;
	public event PaintEvent OnMouseExit;
	public event PaintEvent OnMouseStartPaint;
	public event PaintEvent OnMouseEndPaint;
	public event PaintEvent OnPaintRemoveStart;
	public event PaintEvent OnPaintRemoveEnd;
	public event PaintEvent OnPaintAmountEmpty;
	public event PaintEvent OnPaintFail;
	public event PaintEvent OnPaintCursorReset;

	[Header("Camera que possui o componente MouseCursorJoystick:")]
	public MouseCursorJoystick cursor;
	public bool podeDesenhar;

	public int PaintCost = 1;
	[SerializeField]
	private int paintAmount = 100;
	public int MaxPaintAmount = 100;

	public int DrawRadius = 4;
	public Color DrawColor = Color.red;
	public float TempoDeVida = 1;
	public float RemoveTime = 0.01f;
	public int DistanceToInterpolate = 4;


	public int PaintAmount {
		get {
			return paintAmount;
		}
		set {
			// With MaxPaintAmount 100, setting 130 stores 100 and setting -5 stores 0. The
			// serialized field itself is not clamped when it is edited directly.
			paintAmount = Mathf.Clamp (value, 0, MaxPaintAmount);
		}
	}



	public void MouseEnter () {
		if (OnMouseEnter != null)
			OnMouseEnter ();
		if (cursor != null)
			cursor.Entrou ();
	}
	public void MouseExit () {
		if (OnMouseExit != null)
			OnMouseExit ();
		if (cursor != null)
			cursor.Saiu ();
	}
	public void MouseStartPaint () {
		if (OnMouseStartPaint != null)
			OnMouseStartPaint ();
	}
	public void MouseEndPaint () {
		if (OnMouseEndPaint != null)
			OnMouseEndPaint();
	}
	public void PaintRemoveStart () {
		if (OnPaintRemoveStart != null)
			OnPaintRemoveStart ();
	}
	public void PaintRemoveEnd () {
		if (OnPaintRemoveEnd != null)
			OnPaintRemoveEnd();
	}
	public void PaintFail () {
		if (OnPaintFail != null)
			OnPaintFail ();
	}
	public void PaintAmountEmpty () {
		if (OnPaintAmountEmpty != null)
			OnPaintAmountEmpty();
	}
	public void PaintCursorReset () {
		if (OnPaintCursorReset != null)
			OnPaintCursorReset ();
	}

	/// <summary>
	/// Runs before this component's Start, so the cursor already holds this PlayerPaint when Start
	/// sets its drawing state.
	/// </summary>
	void Awake () {
		if (cursor == null) {
			Debug.LogError ("MouseCursor Joystick da Camera do Player nao atributo ao PlayerPaint");
		}
		cursor.SetPlayerPaint(this);
	}

	void Start () {
		if (podeDesenhar) {
			cursor.AtivaDesenho();
		} else {
			cursor.DesativaDesenho();
		}
		
	}

	void AtivaDesenho () {
		podeDesenhar = true;
		cursor.AtivaDesenho ();
		if (OnPaintActivate != null)
			OnPaintActivate ();
	}

	void DesativaDesenho () {
		podeDesenhar = false;
		cursor.DesativaDesenho();
		if (OnPaintDeactivate != null)
			OnPaintDeactivate ();
	}
}
