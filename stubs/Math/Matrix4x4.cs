// Stand-in for Unity's Matrix4x4: a value holder (camera projection matrices are only copied around).
namespace UnityEngine {
	public struct Matrix4x4 {
	}
}
