// Stand-in for Unity's SendMessageOptions: whether a message with no receiver logs an error.
namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
