/// <summary>
/// Input bindings for up to two players, in Player1 then Player2 blocks.
/// </summary>
public enum ControlList
{
	Player1_LEFT,
	Player1_RIGHT,
	Player1_UP,
	Player1_DOWN,
	Player1_JUMP,
	Player1_USE,
	Player1_RUN,
	Player1_DASH,
	Player1_ACTION,
	Player1_CHANGE,
	Player1_RESETCURSOR,
	Player1_PREVITEM,
	Player1_NEXTITEM,
	Player1_USEITEM,

	Player1_MIRAXPLUS,
	Player1_MIRAXMINUS,
	Player1_MIRAYPLUS,
	Player1_MIRAYMINUS,

	/// <summary>
	/// Player2 has no CHANGE member, so Player2_LEFT is 18, yet from RESETCURSOR onward a Player2
	/// value is its Player1 counterpart plus 17, not 18.
	/// </summary>
	Player2_LEFT,
	Player2_RIGHT,
	Player2_UP,
	Player2_DOWN,
	Player2_JUMP,
	Player2_USE,
	Player2_RUN,
	Player2_DASH,
	Player2_ACTION,
	Player2_RESETCURSOR,
	Player2_PREVITEM,
	Player2_NEXTITEM,
	Player2_USEITEM,

	Player2_MIRAXPLUS,
	Player2_MIRAXMINUS,
	Player2_MIRAYPLUS,
	Player2_MIRAYMINUS
};

public enum ControlMode
{
	OnePlayer,
	TwoPlayers
};

public enum ControlIDMode
{
	/// <summary>
	/// Numbering starts at 1, making AlternativeButton 2 and leaving default value 0 unnamed.
	/// </summary>
	NormalButton = 1,
	AlternativeButton,
};
