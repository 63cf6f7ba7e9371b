/// <summary>
/// Two values, Player1 and Player2, that tell the two players apart.
/// </summary>
public enum CurrentPlayer
{
	Player1,
	Player2
};
