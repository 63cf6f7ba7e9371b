/*
 * Checks whether a stroke drawn on the sibling MousePaintNew matches a 5 by 5 boolean pattern.
 * When a stroke ends, it waits RemoveTimeAfterDraw seconds with auto-removal paused, compares the
 * CheckZones grid of the first extra mask with the stored pattern, and then turns the "fundo"
 * child green and disables painting on a match, or red for two seconds otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(MousePaintNew))]
public partial class MousePaintPatternReco : MonoBehaviour {
	public delegate void PatternRecoEvent();
	public event PatternRecoEvent OnAcceptPattern;
	public event PatternRecoEvent OnRejectPattern;
	
	MousePaintNew mp;
	public bool PadraoAceito;
	
	public ArrayLayout pattern;
	bool[] savedPattern;
		
	/// <summary>
	/// Flattens the pattern row by row, using the row count as the stride.
	/// </summary>
	void StorePattern() {
		savedPattern = new bool[pattern.rows.Length * pattern.rows.Length];
		for(int i=0;i<pattern.rows.Length;i++) {
			for(int j=0;j<pattern.rows[i].row.Length;j++) {
				savedPattern[j+i*pattern.rows.Length] = pattern.rows[i].row[j];
			}
		}
	}
	
	SpriteRenderer sp=null;
	void Awake() {
		mp = GetComponent<MousePaintNew>();
		mp.OnMouseStartPaint += HandleOnMouseStartPaint;
		mp.OnMouseEndPaint += HandleOnMouseEndPaint;
		StorePattern();
		
		sp = transform.Find("fundo").GetComponent<SpriteRenderer>();
		
		OnAcceptPattern += () => {sp.color = new Color(0, 1, 0, 1);mp.SendMessage("DisableMousePaint");};
		OnRejectPattern += () => {sp.color = new Color(1, 0, 0, 1);Invoke("NormalBG",2);};
	}
	
	void NormalBG() {
		sp.color = Color.white;
	}
	
	float RemoveTimeAfterDraw=1;
	/// <summary>
	/// A finished stroke restarts the wait; a stroke started in the meantime stops it.
	/// </summary>
	void HandleOnMouseEndPaint ()
	{
		if (PadraoAceito) return;
		startCounter = true;
		timer = 0;	
	}	
	void HandleOnMouseStartPaint ()
	{
		if (PadraoAceito) return;
		// Pausing removal keeps the drawing intact while it is judged.
		mp.AutoRemove = false;
		startCounter = false;
	}
	bool startCounter;
	float timer;
	void Update() {
		if (PadraoAceito) return;
		if (startCounter) {
			timer += Time.deltaTime;
			if (timer >= RemoveTimeAfterDraw){
				if (ReconhecePadrao()) {
					if (OnAcceptPattern != null) {
						OnAcceptPattern();
					}
					PadraoAceito = true;
					mp.AutoRemove = true;
				}
				else {
					// On rejection, removal resumes so the stroke fades, and no new check runs
					// until another stroke ends.
					startCounter = false;
					mp.AutoRemove = true;
					
					if (OnAcceptPattern != null) {
						OnRejectPattern();
					}
				}
			}
		}
	}
	/// <summary>
	/// Sums pixel values over columns a to c-1 and rows b to d-1.
	/// </summary>
	int hist(PixelMask img, uint a, uint b, uint c, uint d) {
		int s=0;
		for(uint k=a;k<c;k++) {
			for(uint l=b;l<d;l++) {
				s += img.GetPixel((int)k,(int)l);
			}
		}
		return s;
	}
	
	bool ReconhecePadrao ()
	{
		PixelMask pm = mp.GetMask(0);
		uint qde = 5;
		int[,] pattern_blocks = CheckZones(pm, qde);
		int state=0;
        for (int j = 0; j < qde; j++)
        {
            for (int i = 0; i < qde; i++)
            {
                // Any cell differing from the stored pattern counts as a mismatch; grid values are
                // compared as 1 for set and 0 for clear, and only a full match is accepted.
                state += (savedPattern[i + j * qde] ? 1 : 0) != pattern_blocks[i, j] ? 1 : 0;
            }
        }
        if (state == 0) {
			return true;
		}
		return false;
	}
	
}
