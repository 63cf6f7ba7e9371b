using UnityEngine;

/// <summary>
/// A collider of the game, one world unit a pixel. The hitbox spans from (x - originX, y - originY)
/// over width by height; with a mask set, only the mask's set pixels collide. Boxes that only touch
/// edge to edge do not overlap. Queries see the other live entities of DPEngine.
/// </summary>
public class DPEntity : MonoBehaviour {

	/// <summary>
	/// An empty type is found by no typed query.
	/// </summary>
	public string type = "";
	public int width, height, originX, originY;
	public PixelMask mask;
	float moveX, moveY;

	public float x {
		get { return transform.position.x; }
		set { Vector3 p = transform.position; transform.position = new Vector3(value, p.y, p.z); }
	}

	public float y {
		get { return transform.position.y; }
		set { Vector3 p = transform.position; transform.position = new Vector3(p.x, value, p.z); }
	}

	public float bottom { get { return y - originY; } }
	public float centerX { get { return x - originX + width / 2f; } }
	public float centerY { get { return y - originY + height / 2f; } }
	public Vector3 Center { get { return new Vector3(centerX, centerY, 0); } }

	void OnEnable() {
		DPEngine.entities.Add(this);
	}

	void OnDisable() {
		DPEngine.entities.Remove(this);
	}

	public void SetHitbox(int width, int height, int originX, int originY) {
		this.width = width;
		this.height = height;
		this.originX = originX;
		this.originY = originY;
	}

	public DPEntity Collide(string type, float x, float y) {
		return CollideTypes(new string[] { type }, x, y);
	}

	/// <summary>
	/// The first other live entity of one of these types that overlaps this one placed at (x, y).
	/// </summary>
	public DPEntity CollideTypes(string[] types, float x, float y) {
		foreach (DPEntity e in DPEngine.entities)
			if (e != this && !string.IsNullOrEmpty(e.type) && System.Array.IndexOf(types, e.type) >= 0 && Overlaps(e, x, y))
				return e;
		return null;
	}

	public DPEntity CollideWith(DPEntity e, float x, float y) {
		return e != this && DPEngine.entities.Contains(e) && Overlaps(e, x, y) ? e : null;
	}

	/// <summary>
	/// Moves by whole units and keeps the fractions for later calls. With solid types it stops at
	/// the last free place before one of them: with sweep it steps one unit at a time; without, it
	/// steps only when the destination is taken.
	/// </summary>
	public void MoveBy(float x, float y, string[] solidTypes = null, bool sweep = false) {
		moveX += x;
		moveY += y;
		int dx = Mathf.RoundToInt(moveX), dy = Mathf.RoundToInt(moveY);
		moveX -= dx;
		moveY -= dy;
		if (dx != 0) {
			if (solidTypes != null && (sweep || CollideTypes(solidTypes, this.x + dx, this.y) != null))
				for (int s = dx > 0 ? 1 : -1; dx != 0 && CollideTypes(solidTypes, this.x + s, this.y) == null; dx -= s)
					this.x += s;
			else
				this.x += dx;
		}
		if (dy != 0) {
			if (solidTypes != null && (sweep || CollideTypes(solidTypes, this.x, this.y + dy) != null))
				for (int s = dy > 0 ? 1 : -1; dy != 0 && CollideTypes(solidTypes, this.x, this.y + s) == null; dy -= s)
					this.y += s;
			else
				this.y += dy;
		}
	}

	bool Overlaps(DPEntity e, float ax, float ay) {
		float al = ax - originX, ab = ay - originY, bl = e.x - e.originX, bb = e.y - e.originY;
		if (mask == null && e.mask == null)
			return al < bl + e.width && al + width > bl && ab < bb + e.height && ab + height > bb;
		if (mask == null)
			return BoxOnMask(e.mask, e.x + e.mask.x, e.y + e.mask.y, al, ab, width, height);
		if (e.mask == null)
			return BoxOnMask(mask, ax + mask.x, ay + mask.y, bl, bb, e.width, e.height);
		int dx = Mathf.RoundToInt(e.x + e.mask.x - ax - mask.x), dy = Mathf.RoundToInt(e.y + e.mask.y - ay - mask.y);
		for (int j = Mathf.Max(0, dy); j < Mathf.Min(mask.height, dy + e.mask.height); j++)
			for (int i = Mathf.Max(0, dx); i < Mathf.Min(mask.width, dx + e.mask.width); i++)
				if (mask.GetPixel(i, j) == 1 && e.mask.GetPixel(i - dx, j - dy) == 1)
					return true;
		return false;
	}

	/// <summary>
	/// Whether a box (left l, bottom b) covers a set pixel of a mask whose pixel (0, 0) lies at (mx, my).
	/// </summary>
	static bool BoxOnMask(PixelMask m, float mx, float my, float l, float b, int w, int h) {
		for (int j = Mathf.Max(0, Mathf.FloorToInt(b - my)); j < Mathf.Min(m.height, Mathf.CeilToInt(b + h - my)); j++)
			for (int i = Mathf.Max(0, Mathf.FloorToInt(l - mx)); i < Mathf.Min(m.width, Mathf.CeilToInt(l + w - mx)); i++)
				if (m.GetPixel(i, j) == 1)
					return true;
		return false;
	}
}
