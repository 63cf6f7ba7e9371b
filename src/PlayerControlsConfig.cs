/// <summary>
/// The cInput action names one player's controls read, in the order SwapPlayers builds them.
/// </summary>
[System.Serializable]
public class PlayerControlsConfig {
	public string Up, Down, Left, Right, Jump, Dash, Run;
	public string Action1, Action2, Action3, Action4, Action5;
	public string PrevItem, NextItem, UseItem;

	public PlayerControlsConfig (string up, string down, string left, string right, string jump, string dash, string run,
		string action1, string action2, string action3, string action4, string action5,
		string prevItem, string nextItem, string useItem) {
		Up = up;
		Down = down;
		Left = left;
		Right = right;
		Jump = jump;
		Dash = dash;
		Run = run;
		Action1 = action1;
		Action2 = action2;
		Action3 = action3;
		Action4 = action4;
		Action5 = action5;
		PrevItem = prevItem;
		NextItem = nextItem;
		UseItem = useItem;
	}
}
