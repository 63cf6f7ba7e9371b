/// <summary>
/// How CameraFollowTargetTopDown moves: Follow chases the target, Grid moves by screen cells.
/// </summary>
public enum CameraMode {
	Follow,
	Grid
}
