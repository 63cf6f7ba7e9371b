/// <summary>
/// The 5 by 5 pattern of MousePaintPatternReco: rows[i].row[j], row 0 at the top.
/// </summary>
[System.Serializable]
public class ArrayLayout {

	[System.Serializable]
	public struct rowData {
		public bool[] row;
	}

	public rowData[] rows = new rowData[5];

	public ArrayLayout () {
		for (int i = 0; i < rows.Length; i++)
			rows [i].row = new bool[5];
	}
}
