public enum EasingType
{
	Linear,
    QuadraticIn,
    QuadraticOut,
    QuadraticInOut,
    CubeIn,
    CubeOut,
    CubeInOut,
    QuartIn,
    QuartOut,
    QuartInOut,
    QuintIn,
    QuintOut,
    QuintInOut,
    SineIn,
    SineOut,
    SineInOut,
    BounceIn,
    BounceOut,
    BounceInOut,
    CircIn,
    CircOut,
    CircInOut,
    ExpoIn,
    ExpoOut,
    ExpoInOut,
    BackIn,
    BackOut,
    BackInOut,
    ElasticIn,
    ElasticOut,
    ElasticInOut,
	/// <summary>
	/// Stay is 31 and Rand 32, after the curve families.
	/// </summary>
	Stay,
	Rand
};
