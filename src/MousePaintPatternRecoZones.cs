/// <summary>
/// The zones of the painted mask, read as the pattern's cells.
/// </summary>
public partial class MousePaintPatternReco {

	/// <summary>
	/// Splits the mask into n by n zones; [i, j] is 1 when zone column i, row j (row 0 at the top)
	/// has more than a tenth of its pixels painted.
	/// </summary>
	int[,] CheckZones (PixelMask pm, uint n) {
		int[,] zones = new int[n, n];
		uint w = (uint)pm.width / n;
		uint h = (uint)pm.height / n;
		for (uint i = 0; i < n; i++) {
			for (uint j = 0; j < n; j++) {
				uint top = (uint)pm.height - j * h;
				zones [i, j] = hist (pm, i * w, top - h, i * w + w, top) * 10 > w * h ? 1 : 0;
			}
		}
		return zones;
	}
}
