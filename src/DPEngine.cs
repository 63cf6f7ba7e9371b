using System.Collections.Generic;

/// <summary>
/// Keeps the live entities: a DPEntity is here while it is active and enabled.
/// </summary>
public static class DPEngine {

	public static List<DPEntity> entities = new List<DPEntity>();

	/// <summary>
	/// The live entity whose GameObject has this name, or null.
	/// </summary>
	public static DPEntity GetInstance(string name) {
		foreach (DPEntity e in entities)
			if (e.gameObject.name == name)
				return e;
		return null;
	}
}
