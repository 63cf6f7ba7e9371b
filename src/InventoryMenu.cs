using UnityEngine;

/// <summary>
/// A player's inventory menu; it keeps the controls SwapPlayers gives it.
/// </summary>
public class InventoryMenu : MonoBehaviour {
	PlayerControlsConfig controls;

	public void SetControls (PlayerControlsConfig config) {
		controls = config;
	}
}
