/// <summary>
/// How a SoundSet picks its clip: in order or at random.
/// </summary>
public enum SetType {
	Sequential,
	Random
}
