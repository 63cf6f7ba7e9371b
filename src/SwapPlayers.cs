/*
 * Switches two player characters between a one-player mode, where a single input set drives
 * whichever character is unlocked, and a two-player mode, where each character has its own input
 * set. Each character is a trio of platform controller, cursor and inventory. The class gives each
 * trio a PlayerControlsConfig through SetControls, and locks or unlocks it by sending the
 * TravaControle and DestravaControle messages. The shared state is controlMode and currentPlayer:
 * Start hooks up pause events and applies the initial mode, and Update toggles the mode on Caps
 * Lock and the active character on the "Change" key. Listeners learn through three events which
 * controller gained or lost input.
 */
using UnityEngine;

public class SwapPlayers : MonoBehaviour {
    public delegate void OnChangeControl(ControlMode newMode);
    public delegate void OnChangePlayer(CurrentPlayer player, PlatformController pc);
    /// <summary>
    /// Raised for a character that gains input. In two-player mode it is raised once for each
    /// character, with no matching out event.
    /// </summary>
    public event OnChangePlayer onChangePlayer;
    /// <summary>
    /// Raised for a character that loses input, before currentPlayer changes in ChangePlayer.
    /// </summary>
    public event OnChangePlayer onChangePlayerOut;
    /// <summary>
    /// Raised before controlMode is assigned, so handlers that read controlMode still see the old
    /// mode.
    /// </summary>
    public event OnChangeControl onChangeControl;

    /// <summary>
    /// The inspector value decides the setup applied in Start. After that, only ChangeControlMode
    /// changes it.
    /// </summary>
    public ControlMode controlMode;
	/// <summary>
	/// Only matters in one-player mode. ChangePlayer returns early in two-player mode, so the value
	/// stays whatever it was.
	/// </summary>
	public CurrentPlayer currentPlayer;

    public PlatformController player1Controller;
	public MouseCursorJoystick player1Cursor;
	public InventoryMenu player1Inventory;

	public PlatformController player2Controller;
	public MouseCursorJoystick player2Cursor;
	public InventoryMenu player2Inventory;

    /// <summary>
    /// Input names for player one. In one-player mode both characters receive this same set, so the
    /// same keys drive whichever character is unlocked.
    /// </summary>
    public PlayerControlsConfig Player1Controls = new PlayerControlsConfig("Up", "Down", "Left", "Right", 
        "Jump", "Dash", "Run", "MiraX", "MiraY", "Action", "Use", "ResetCursor", "PrevItem", "NextItem", "UseItem");

    /// <summary>
    /// The same names with a _P2 suffix. Only the two-player branches hand this set out.
    /// </summary>
    public PlayerControlsConfig Player2Controls = new PlayerControlsConfig("Up_P2", "Down_P2", "Left_P2", "Right_P2",
        "Jump_P2", "Dash_P2", "Run_P2", "MiraX_P2", "MiraY_P2", "Action_P2", "Use_P2", "ResetCursor_P2", 
        "PrevItem_P2", "NextItem_P2", "UseItem_P2");

    /// <summary>
    /// Alterna entre modo de um ou dois jogadores, fazendo as alterações necessárias.
    /// </summary>
    private void SwapControlMode() {
        // Any mode other than TwoPlayers switches to TwoPlayers.
        if (controlMode == ControlMode.TwoPlayers)
            ChangeControlMode(ControlMode.OnePlayer);
            
        else ChangeControlMode(ControlMode.TwoPlayers);
    }

    /// <summary>
    /// Muda o modo de controles atual a partir do parametro informado.
    /// </summary>
    /// <param name="newControlMode">Novo modo de controle.</param>
    public void ChangeControlMode(ControlMode newControlMode) {
        // Asking for the current mode does nothing: no events fire and no controls are reapplied.
        if (controlMode == newControlMode)
            return;

        if (onChangeControl != null)
            onChangeControl(newControlMode);
        
        controlMode = newControlMode;
        
        // One-player mode: every component of both characters is bound to Player1Controls.
        if (controlMode == ControlMode.OnePlayer) {
            player1Controller.SetControls(Player1Controls);
            player2Controller.SetControls(Player1Controls);

            player1Inventory.SetControls(Player1Controls);

            player1Cursor.SetControls(Player1Controls);
            player2Cursor.SetControls(Player1Controls);

            player2Inventory.SetControls(Player1Controls);

            // Player2 is always announced as losing input here, even when Player1 was already the
            // active character.
            if (onChangePlayerOut != null) onChangePlayerOut(CurrentPlayer.Player2, player2Controller);

            // Entering one-player mode always hands control to Player1, so a current Player2 is
            // switched and announced.
            if (this.currentPlayer == CurrentPlayer.Player2) {
                this.currentPlayer = CurrentPlayer.Player1;
                if (onChangePlayer != null) onChangePlayer(CurrentPlayer.Player1, player1Controller);
            }

            AtivaJogador(player1Controller, player1Cursor, player1Inventory);
            DesativaJogador(player2Controller, player2Cursor, player2Inventory);
        } else {
            // Two-player mode: each trio gets its own config, both are unlocked, and both are
            // announced as gaining input.
            player1Controller.SetControls(Player1Controls);
            player2Controller.SetControls(Player2Controls);

            player1Cursor.SetControls(Player1Controls);
            player2Cursor.SetControls(Player2Controls);

            player1Inventory.SetControls(Player1Controls);
            player2Inventory.SetControls(Player2Controls);

            AtivaJogador(player1Controller, player1Cursor, player1Inventory);
            AtivaJogador(player2Controller, player2Cursor, player2Inventory);

            if (onChangePlayer != null) onChangePlayer(CurrentPlayer.Player1, player1Controller);
            if (onChangePlayer != null) onChangePlayer(CurrentPlayer.Player2, player2Controller);
        }
    }

    /// <summary>
    /// Alterna entre os jogadores que estão controlando.
    /// </summary>
	public void ChangePlayer() {
		// Swapping only makes sense when one character at a time holds the shared controls.
		if (controlMode == ControlMode.TwoPlayers)
			return;

		// Order of steps: announce the outgoing controller, update currentPlayer, announce the
		// incoming one, then lock and unlock. onChangePlayer handlers therefore already see the
		// new currentPlayer.
		if (currentPlayer == CurrentPlayer.Player1) {
            if (onChangePlayerOut != null) onChangePlayerOut(currentPlayer, player1Controller);
			currentPlayer = CurrentPlayer.Player2;
            if (onChangePlayer != null) onChangePlayer(currentPlayer, player2Controller);
			DesativaJogador(player1Controller, player1Cursor, player1Inventory);
			AtivaJogador(player2Controller, player2Cursor, player2Inventory);
		} else {
            if (onChangePlayerOut != null) onChangePlayerOut(currentPlayer, player2Controller);
			currentPlayer = CurrentPlayer.Player1;
            if (onChangePlayer != null) onChangePlayer(currentPlayer, player1Controller);
			DesativaJogador(player2Controller, player2Cursor, player2Inventory);
			AtivaJogador(player1Controller, player1Cursor, player1Inventory);
		}
	}
    
    /// <summary>
    /// Desativa os controles dos jogadores para não receberem input.
    /// </summary>
    private void HandlePauseGame() {
        // Locks both characters whatever the mode, without recording which ones were unlocked.
        DesativaJogador(player1Controller, player1Cursor, player1Inventory);
        DesativaJogador(player2Controller, player2Cursor, player2Inventory);
    }

    /// <summary>
    /// Reativa os controles que estão atualmente sem receber input.
    /// </summary>
    private void HandleUnpauseGame() {
        // Unpausing rebuilds the whole setup from controlMode and currentPlayer, reapplying
        // configs before unlocking, because the pause did not record the earlier state.
        if (controlMode == ControlMode.TwoPlayers) {
            player1Controller.SetControls(Player1Controls);
            player2Controller.SetControls(Player2Controls);

            player1Cursor.SetControls(Player1Controls);
            player2Cursor.SetControls(Player2Controls);

            player1Inventory.SetControls(Player1Controls);
            player2Inventory.SetControls(Player2Controls);

            AtivaJogador(player1Controller, player1Cursor, player1Inventory);
            AtivaJogador(player2Controller, player2Cursor, player2Inventory);
        }
        else {
            player1Controller.SetControls(Player1Controls);
            player2Controller.SetControls(Player1Controls);

            player1Cursor.SetControls(Player1Controls);
            player2Cursor.SetControls(Player1Controls);

            player1Inventory.SetControls(Player1Controls);
            player2Inventory.SetControls(Player1Controls);


            // In one-player mode only the current character is unlocked again.
            if (currentPlayer == CurrentPlayer.Player1) {
                AtivaJogador(player1Controller, player1Cursor, player1Inventory);
                DesativaJogador(player2Controller, player2Cursor, player2Inventory);
            }
            else {
                AtivaJogador(player2Controller, player2Cursor, player2Inventory);
                DesativaJogador(player1Controller, player1Cursor, player1Inventory);
            }
        }
    }

    /// <summary>
    /// Reativa o controle dos objetos passados por parâmetro.
    /// </summary>
    /// <param name="pc">Controlador da plataforma.</param>
    /// <param name="mc">Controlador do cursor.</param>
    /// <param name="im">Controlador do inventário.</param>
    private void AtivaJogador(PlatformController pc, MouseCursorJoystick mc, InventoryMenu im) {
		// With DontRequireReceiver, a GameObject that has no DestravaControle method is skipped
		// silently instead of logging an error. The message reaches every component on that
		// GameObject.
		pc.gameObject.SendMessage("DestravaControle", SendMessageOptions.DontRequireReceiver);
		mc.gameObject.SendMessage("DestravaControle",SendMessageOptions.DontRequireReceiver);
        im.gameObject.SendMessage("DestravaControle", SendMessageOptions.DontRequireReceiver);
	}

    /// <summary>
    /// Desativa o controle dos objetos passados por parâmetro.
    /// </summary>
    /// <param name="pc">Controlador da plataforma.</param>
    /// <param name="mc">Controlador do cursor.</param>
    /// <param name="im">Controlador do inventário.</param>
    private void DesativaJogador(PlatformController pc, MouseCursorJoystick mc, InventoryMenu im) {
		// Same delivery rules as AtivaJogador, but sends TravaControle to lock input.
		pc.gameObject.SendMessage("TravaControle", SendMessageOptions.DontRequireReceiver);
		mc.gameObject.SendMessage("TravaControle",SendMessageOptions.DontRequireReceiver);
        im.gameObject.SendMessage("TravaControle", SendMessageOptions.DontRequireReceiver);
	}

    private void Start() {
        // Needs a scene object named PauseScreen that carries a PauseScreen component.
        // GameObject.Find returns null when no such object exists, and the GetComponent call then
        // throws.
        var pause = GameObject.Find("PauseScreen").GetComponent<PauseScreen>();
        pause.OnPause += HandlePauseGame;
        pause.OnUnpause += HandleUnpauseGame;

        // The initial setup mirrors ChangeControlMode, but it keeps the configured currentPlayer
        // instead of forcing Player1.
        if (controlMode == ControlMode.OnePlayer) {
            player1Controller.SetControls(Player1Controls);
            player2Controller.SetControls(Player1Controls);

            player1Cursor.SetControls(Player1Controls);
            player2Cursor.SetControls(Player1Controls);

            player1Inventory.SetControls(Player1Controls);
            player2Inventory.SetControls(Player1Controls);

            if (currentPlayer == CurrentPlayer.Player1) {
                DesativaJogador(player2Controller, player2Cursor, player2Inventory);
                AtivaJogador(player1Controller, player1Cursor, player1Inventory);

                // Only listeners that subscribed before this Start runs receive these initial
                // announcements.
                if (onChangePlayerOut != null) onChangePlayerOut(CurrentPlayer.Player2, player2Controller);
                if (onChangePlayer != null) onChangePlayer(CurrentPlayer.Player1, player1Controller);
            }
            else {
                DesativaJogador(player1Controller, player1Cursor, player1Inventory);
                AtivaJogador(player2Controller, player2Cursor, player2Inventory);

                if (onChangePlayerOut != null) onChangePlayerOut(CurrentPlayer.Player1, player1Controller);
                if (onChangePlayer != null) onChangePlayer(CurrentPlayer.Player2, player2Controller);
            }
        }
        else {
            player1Controller.SetControls(Player1Controls);
            player2Controller.SetControls(Player2Controls);

            player1Cursor.SetControls(Player1Controls);
            player2Cursor.SetControls(Player2Controls);

            player1Inventory.SetControls(Player1Controls);
            player2Inventory.SetControls(Player2Controls);

            AtivaJogador(player1Controller, player1Cursor, player1Inventory);
            AtivaJogador(player2Controller, player2Cursor, player2Inventory);

            // Both characters are announced as gaining input. Nothing is announced as losing it.
            if (onChangePlayer != null) {
                onChangePlayer(CurrentPlayer.Player1, player1Controller);
                onChangePlayer(CurrentPlayer.Player2, player2Controller);
            }

            
        }
    }

    void Update() {          
		// GetKeyDown is true only on the frame the key goes down, so holding Caps Lock toggles the
		// mode once.
		if (Input.GetKeyDown(KeyCode.CapsLock)){
            SwapControlMode();
		}

		// "Change" is a cInput key name. Both input configs share it, so either player's binding
		// can trigger the swap.
		if(cInput.GetKeyDown("Change")){
			ChangePlayer();
		}
	}
}
