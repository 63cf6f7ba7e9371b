/*
 * Lets the player paint strokes on a texture shown on a quad, using the cursor and button of the
 * MouseCursorJoystick on CameraPixelart. Awake builds a point-filtered texture, copied from
 * CustomTexture or transparent, and four quads with plain or mirrored UVs; Start adds the main
 * PixelMask, given to the sibling DPEntity, and NumAdditionalMask extra masks. Each frame Update
 * maps the cursor to texels, grows the current PaintLine while the button is held and, with
 * AutoRemove on, erases the oldest points of dead lines. Stamping goes through DoPaint; the
 * modificada flag defers one texture upload per frame to LateUpdate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent (typeof(DPEntity))]
[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
[AddComponentMenu("DP2/Mouse Paint New")]
public class MousePaintNew : MonoBehaviour {

	public delegate void PaintEvent();
	public event PaintEvent OnMouseEnter;
	public event PaintEvent OnMouseExit;
	public event PaintEvent OnMouseStartPaint;
	public event PaintEvent OnMouseEndPaint;

	public event PaintEvent OnPaintRemoveStart;
	public event PaintEvent OnPaintRemoveEnd;
	
	/// <summary>
	/// Handlers receive a world position: this object's position plus the texel coordinate of the
	/// point that was stamped or erased.
	/// </summary>
	public delegate void PaintEvent2(Vector3 pos);
	public event PaintEvent2 OnPaintRemove;
	public event PaintEvent2 OnPaint;

	/// <summary>
	/// Resolved in Awake from CameraPixelart; it supplies the cursor position, the paint button,
	/// the active and inventory state, and the PlayerPaint that holds radius, color and paint
	/// amount.
	/// </summary>
	private MouseCursorJoystick mouseObject;
	[Header("Camera que possui o componente MouseCursorJoystick:")]
	public Camera CameraPixelart;

    [Header("Textura a ser exibida (caso nao queira tudo transparente)")]
    public Texture2D CustomTexture;
    protected Texture2D paintTexture;
    /// <summary>
    /// mask is the PixelMask handed to the sibling DPEntity in Start; masks holds the extra copies,
    /// each one optionally mirrored horizontally (reverseMask) and vertically (reverseMaskV).
    /// </summary>
    protected PixelMask mask;
    protected PixelMask[] masks;
    protected bool[] reverseMask, reverseMaskV;

	/// <summary>
	/// Only used to fill the texture once in Awake; later painting writes to the texture directly.
	/// </summary>
	private Color32[] paintData;
	public int TextureWidth = 128;
	public int TextureHeight = 128;
	
	[Header("Remover automaticamente?")]
	public bool AutoRemove = true;
	
	[Header("Numero de mascaras para as copias:")]
	public int NumAdditionalMask = 1;

	/// <summary>
	/// All four quads share the same vertices and triangles and differ only in UV mirroring; only
	/// mesh is shown by the MeshFilter.
	/// </summary>
	Mesh mesh, meshRev, meshRevV, meshRevHV;

	/// <summary>
	/// The arrays are allocated in Start, so this must be called after Start with num in
	/// 0..NumAdditionalMask-1.
	/// </summary>
	public void SetReverseMask(int num, bool stateH = false, bool stateV = false) {
		reverseMask[num] = stateH;
		reverseMaskV[num] = stateV;
	}
    
    public Texture2D GetPaintTexture() {
		return paintTexture;
	}
	
	public PixelMask GetMask(int i) {
		return masks[i];
	}

	public Mesh GetMesh() {
		return mesh;
	}
	
	public Mesh GetMeshRev() {
		return meshRev;
	}
	
	public Mesh GetMeshRevV() {
		return meshRevV;
	}
	
	public Mesh GetMeshRevHV() {
		return meshRevHV;
	}
	
	[Header("Entidades Ignoradas (colocar o player aqui)")]
	public DPEntity[] ignoreEntities;
	
	/// <summary>
	/// Called through Messenger; while PodeDesenhar is false, holding the button ends the current
	/// stroke and reports failure instead of painting.
	/// </summary>
	void EnableMousePaint() {
		PodeDesenhar=true;
	}
	void DisableMousePaint() {
		PodeDesenhar=false;
	}
	
	void Awake() {
		Messenger.AddListener("EnableMousePaint", EnableMousePaint);
		Messenger.AddListener("DisableMousePaint", DisableMousePaint);
		// Assumes CameraPixelart is assigned; the null check only covers a camera without the
		// cursor component.
		mouseObject = CameraPixelart.GetComponent<MouseCursorJoystick>();
		if (mouseObject == null) {
			Debug.LogError("Mouse Objecto nao atribuido a este MousePaintNew");
		}
		
		if (CustomTexture != null) {
			// Taking the size from CustomTexture keeps the copy loop within the pixel array;
			// GetPixels32 needs that texture to be readable.
			this.TextureWidth = CustomTexture.width;
			this.TextureHeight = CustomTexture.height;
            this.paintTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.RGBA32, false);
            this.paintTexture.filterMode = FilterMode.Point;
            int size = this.TextureWidth * this.TextureHeight;
			
            this.paintData = new Color32[size];
            Color32[] custom = CustomTexture.GetPixels32();
            
            for (int i = 0; i < size; ++i) {
				this.paintData[i] = custom[i];
			}
            paintTexture.SetPixels32(this.paintData);
            paintTexture.Apply(false);

		}
		else {
			this.paintTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.RGBA32, false);
			this.paintTexture.filterMode = FilterMode.Point;
			int size = this.TextureWidth * this.TextureHeight;

			this.paintData = new Color32[size];

			// everything starts transparent (0,0,0,0)
			for (int i = 0; i < size; ++i) {
				this.paintData[i] = new Color32(0, 0, 0, 0);
			}
            paintTexture.SetPixels32(this.paintData);
            paintTexture.Apply(false);
        }
		
	    // Set the created texture to the renderer's material
		MeshRenderer mr = GetComponent<MeshRenderer>();
		// Each instance gets its own material, so the texture assigned below does not affect other
		// painters.
		mr.sharedMaterial = new Material ( Shader.Find ("DP/UnlitTransparentColor"));
		mr.sharedMaterial.mainTexture = this.paintTexture;

		MeshFilter mf = GetComponent<MeshFilter>();
		mesh = new Mesh();
		mf.sharedMesh = mesh;
		
		meshRev = new Mesh();
		meshRevV = new Mesh();
		meshRevHV = new Mesh();
		SetupMesh();
		
	}
	
	void Start () {
		// Runs after Awake, so the PixelMask is built from the texture that already exists; the
		// same object is stored here and on DPEntity.
		GetComponent<DPEntity>().mask = this.mask = new PixelMask(paintTexture, 0, 0);
		// Each painted point costs PaintCost and each erased point refunds it, so the amount
		// follows the number of points on screen.
		OnPaint += DecreasePlayerPaintAmount;
		OnPaintRemove += IncreasePlayerPaintAmount;
		PlayerPaint pp = mouseObject.GetPlayerPaint();
		if (pp != null) {
			OnMouseEnter += pp.MouseEnter;
			OnMouseExit += pp.MouseExit;
			OnMouseStartPaint += pp.MouseStartPaint;
			OnMouseEndPaint += pp.MouseEndPaint;
			OnPaintRemoveStart += pp.PaintRemoveStart;
			OnPaintRemoveEnd += pp.PaintRemoveEnd;
		}
		
		// Sized from NumAdditionalMask here; DoPaint and LateUpdate index these arrays, so they
		// must exist before any painting.
		masks = new PixelMask[NumAdditionalMask];
		reverseMask = new bool[NumAdditionalMask];
		reverseMaskV = new bool[NumAdditionalMask];
		for(int i=0;i<NumAdditionalMask;i++) {
			masks[i] = new PixelMask(paintTexture, 0, 0);
			reverseMask[i] = false;
			reverseMaskV[i] = false;
		}
	}

    /// <summary>
    /// Packs the color as ARGB into one word; for example Color32(255, 0, 0, 255) gives 0xFFFF0000.
    /// </summary>
    private uint ColorToUInt(Color32 color) {
        return (uint)((color.a << 24) | (color.r << 16) | (color.g << 8) | (color.b << 0));
    }

    /// <summary>
    /// When set, Remove erases one point every ClearTimeOveride seconds instead of each line's own
    /// RemoveTime.
    /// </summary>
    public bool OverrideClearTime;
    public float ClearTimeOveride = 0.1f;

    /// <summary>
    /// Stamps a filled circle on the texture and the main mask at the same texel, then on every
    /// extra mask with x and/or y mirrored. Drawing with Color.clear erases. Mirroring uses
    /// width-1-x, so on a 128-wide texture x=10 lands at 117 and x=0 at 127.
    /// </summary>
    virtual public void DoPaint(Vector3 pos, int DrawRadius, Color DrawColor) {
        Tools.DrawFillCircle(this.paintTexture, (int)pos.x, (int)pos.y, DrawRadius, DrawColor);
        Tools.DrawFillCircle(this.mask, (int)pos.x, (int)pos.y, DrawRadius, DrawColor);
        for (int i = 0; i < NumAdditionalMask; i++) {
			if (reverseMask[i] && !reverseMaskV[i]) {
				Tools.DrawFillCircle(this.masks[i], (int)(paintTexture.width-1-pos.x), (int)pos.y, DrawRadius, DrawColor);			
			}
			else if (!reverseMask[i] && reverseMaskV[i]) {
				Tools.DrawFillCircle(this.masks[i], (int)pos.x, (int)(paintTexture.height-1-pos.y), DrawRadius, DrawColor);				
			}
			else if (reverseMask[i] && reverseMaskV[i]) {
				Tools.DrawFillCircle(this.masks[i], (int)(paintTexture.width-1-pos.x), (int)(paintTexture.height-1-pos.y), DrawRadius, DrawColor);				
			}
			else {
				Tools.DrawFillCircle(this.masks[i], (int)pos.x, (int)pos.y, DrawRadius, DrawColor);							
			}
		}
    }

    /// <summary>
    /// Extends the line toward pos with points spaced DistanceToInterpolate apart, painting each
    /// one and notifying OnPaint listeners and copies. Copies receive local texel coordinates;
    /// OnPaint gets world ones.
    /// </summary>
    private void InterpolaMousePositions(Vector3 pos, PaintLine pl, PlayerPaint pp) {
        if (pl.mousePositions.Count > 0) {
            Vector3 direction = pos - pl.mousePositions.PeekFromBack();
            Vector3 posInicio = pl.mousePositions.PeekFromBack();
            // Integer steps; for example, a 25-unit move with a spacing of 4 gives 6 points at
            // distances 4, 8, ..., 24, so the last point stops short of pos. A move shorter than
            // the spacing adds nothing.
            int limit = ((int)direction.magnitude) / pl.DistanceToInterpolate;

            for (int i = 1; i <= limit; ++i) {
                // The Lerp fraction is i times spacing over distance; with spacing 4 and distance
                // 25, i=1 gives 0.16 of the way.
                Vector3 mid = Vector3.Lerp(posInicio, pos, i * (pl.DistanceToInterpolate / direction.magnitude));
                DoPaint(mid, pp.DrawRadius, pp.DrawColor);
                if (this.OnPaint != null) {
                    this.OnPaint(this.transform.position + mid);
                }
                foreach (MousePaintCopy copy in copyList) {
                    copy.onPaint(mid);
                }
                pl.AddPoint(mid);
            }
        } else {
            // An empty line gets pos itself as its first point, with no interpolation.
            DoPaint(pos, pp.DrawRadius, pp.DrawColor);
            if (this.OnPaint != null) {
                this.OnPaint(this.transform.position + pos);
            }
            foreach (MousePaintCopy copy in copyList) {
                copy.onPaint(pos);
            }
            pl.AddPoint(pos);
        }
    }

    /// <summary>
    /// Erases points of a dead line from its oldest end, one per ntime seconds of accumulated frame
    /// time, and refunds paint through OnPaintRemove.
    /// </summary>
    private void Remove(PaintLine pl, PlayerPaint pp) {
        pl.dequeTimer += Time.deltaTime;
        float ntime;
        if (OverrideClearTime) {
            ntime = ClearTimeOveride;
        } else {
            ntime = pl.RemoveTime;
        }
        // Leftover time carries over; for example, with ntime 0.1 and a timer of 0.25, two points
        // are erased and 0.05 remains for the next frame.
        while (pl.mousePositions.Count > 0 && pl.dequeTimer >= ntime) {
            pl.dequeTimer -= ntime;
            Vector3 pos = pl.mousePositions.RemoveFromFront();
            DoPaint(pos, pl.DrawRadius, Color.clear);

            if (OnPaintRemove != null) {
                OnPaintRemove(this.transform.position + pos);
            }
            foreach (MousePaintCopy copy in copyList) {
                copy.onPaintRemove(pos);
            }
            // An erased circle also clears pixels of overlapping strokes, so the remaining points
            // are repainted after the removal loop.
            redrawLines = true;
        }
        modificada = true;

        // Copies are told the removal ended only inside this same check, so both depend on
        // OnPaintRemoveEnd having a subscriber.
        if (pl.mousePositions.Count == 0 && OnPaintRemoveEnd != null) {
            OnPaintRemoveEnd();
            foreach (MousePaintCopy copy in copyList) {
                copy.onPaintRemoveEnd();
            }
        }
    }
    
    /// <summary>
    /// Repaints every stored point of every line in its own radius and color, restoring pixels that
    /// erasure of overlapping circles cleared. Lines are drawn oldest first, so newer strokes end
    /// up on top.
    /// </summary>
    private void RedrawLines() {
		foreach(PaintLine p in paintLines) {
			if (p.mousePositions.Count > 0) {
				for(int i=0;i<p.mousePositions.Count;i++) {
					Vector3 pos = p.mousePositions.Get(i);
					DoPaint(pos, p.DrawRadius, p.DrawColor);
				}			
			}
		}
        modificada = true;
        redrawLines = false;
    }
    
    /// <summary>
    /// Every stroke still on screen, oldest first; currentLine, when set, is the one being drawn
    /// and is also in this list.
    /// </summary>
    private List<PaintLine> paintLines = new List<PaintLine>();
    /// <summary>
    /// Not serialized by Unity, so copies must register at runtime; each painting and removal step
    /// is forwarded to every copy.
    /// </summary>
    [NonSerialized]
    public List<MousePaintCopy> copyList = new List<MousePaintCopy>();
    
    /// <summary>
    /// Subscribed to OnPaint in Start; PaintAmount falls by PaintCost for each stamped point,
    /// interpolated ones included.
    /// </summary>
    private void DecreasePlayerPaintAmount(Vector3 p) {
		PlayerPaint pp = mouseObject.GetPlayerPaint();
		if (pp == null) {
			Debug.LogError("Mouse Objecto nao atribuido a este MousePaintNew");
		}
		pp.PaintAmount -= pp.PaintCost;
	}
	
	private void IncreasePlayerPaintAmount(Vector3 p) {
		PlayerPaint pp = mouseObject.GetPlayerPaint();
		if (pp == null) {
			Debug.LogError("Mouse Objecto nao atribuido a este MousePaintNew");
		}		
		pp.PaintAmount += pp.PaintCost;		
	}
	
	private bool PodeDesenhar=true;
    // Update is called once per frame
    void Update () {
		// With ExecuteInEditMode, Update also runs in the editor, where painting is skipped.
		if (!Application.isPlaying)
			return;
		
		if (!mouseObject.Ativo()) return;
		
		// While the inventory is open, input is ignored, but automatic removal below still runs.
		if (mouseObject.IsInventoryActive()) {
			// do nothing
		}
		else if (!mouseObject.Desativado()) {
			Vector3 mPos = MousePos();
			if (mouseObject != null)
			{
				// Subtracting only x and y gives texel coordinates, because the quad spans
				// TextureWidth by TextureHeight units from the object's origin.
				Vector3 pos = mPos - new Vector3(this.transform.position.x, this.transform.position.y, 0);

				// The last row and column are excluded; with width 128, x must be below 127.
				if (pos.x >= 0 && pos.y >= 0 && pos.x < TextureWidth - 1 && pos.y < TextureHeight - 1)
				{
					// EntrouUmaVez makes enter and exit events fire once per crossing of the
					// border instead of every frame.
					if (!EntrouUmaVez)
					{
						Debug.Log("dentro");
						EntrouUmaVez = true;
						if (OnMouseEnter != null)
						{
							OnMouseEnter();
						}
						foreach (MousePaintCopy copy in copyList)
						{
							copy.onMouseEnter();
						}
					}
				}
				else
				{
					if (EntrouUmaVez)
					{
						Debug.Log("Saiu");
						if (OnMouseExit != null)
						{
							OnMouseExit();
						}
						foreach (MousePaintCopy copy in copyList)
						{
							copy.onMouseExit();
						}
					}
					EntrouUmaVez = false;
					// Leaving the area while drawing extends the line toward the outside position
					// and then ends the stroke.
					if (currentLine != null)
					{
						Debug.Log("Mouse saiu");
						PlayerPaint pp = mouseObject.GetPlayerPaint();
						if (pp == null)
						{
							Debug.LogError("Mouse Objecto nao atribuido a este MousePaintNew");
						}
						InterpolaMousePositions(pos, currentLine, pp);
						modificada = true;
						if (OnMouseEndPaint != null)
						{
							OnMouseEndPaint();
						}
						foreach (MousePaintCopy copy in copyList)
						{
							copy.onMouseEndPaint();
						}
					}
					currentLine = null;
				}
			}
			if (cInput.GetKey(mouseObject.GetJoyButton())) {
				Vector3 pos = mPos - new Vector3(this.transform.position.x, this.transform.position.y, 0);
				
				if (pos.x >= 0 && pos.y >= 0 && pos.x < TextureWidth - 1 && pos.y < TextureHeight - 1) {
					PlayerPaint pp = mouseObject.GetPlayerPaint();
					if (pp == null) {
						Debug.LogError("Mouse Objecto nao atribuido a este MousePaintNew");
					}
					if (PodeDesenhar && pp.PaintAmount > 0) {						
						// Each stroke starts a new PaintLine with a random opaque color, stored
						// back into PlayerPaint so later stamps use it.
						if (currentLine == null) {
							pp.DrawColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1.0f);
							currentLine = new PaintLine(pp.DrawRadius, pp.DrawColor, pp.TempoDeVida, pp.RemoveTime, pp.DistanceToInterpolate);
							paintLines.Add(currentLine);
							if (OnMouseStartPaint != null) {
								OnMouseStartPaint();
							}
							foreach(MousePaintCopy copy in copyList) {
								copy.onMouseStartPaint();
							}
						}
						else if (currentLine.mousePositions.Count == 0) {
							pp.DrawColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1.0f);
							currentLine = new PaintLine(pp.DrawRadius, pp.DrawColor, pp.TempoDeVida, pp.RemoveTime, pp.DistanceToInterpolate);
							paintLines.Add(currentLine);
							if (OnMouseStartPaint != null) {
								OnMouseStartPaint();
							}
							foreach(MousePaintCopy copy in copyList) {
								copy.onMouseStartPaint();
							}
						}
						
						
						// Only positions accepted by the line's CheckPoint are interpolated and
						// stamped.
						if (currentLine.CheckPoint(pos)) {
							if (mask != null) {
								modificada = true;
                                InterpolaMousePositions(pos, currentLine, pp);
							}
						}
						
					}
					else {
						// Out of paint or painting disabled: an active stroke is ended and
						// reported empty, while a fresh press reports a failure.
						if (currentLine != null) {
							pp.PaintAmountEmpty();
							if (OnMouseEndPaint != null) {
								OnMouseEndPaint();
							}
							foreach(MousePaintCopy copy in copyList) {
								copy.onMouseEndPaint();
							}
						}
						
						if (cInput.GetKeyDown(mouseObject.GetJoyButton())) {
							pp.PaintFail();
						}
						
						currentLine = null;
						
					}
				}
			}
			// Releasing inside the area ends the stroke; releasing outside is handled by the exit
			// branch above.
			if (currentLine != null && cInput.GetKeyUp(mouseObject.GetJoyButton())) {
				Vector3 pos = mPos - new Vector3(this.transform.position.x, this.transform.position.y, 0);
				
				if (pos.x >= 0 && pos.y >= 0 && pos.x < TextureWidth - 1 && pos.y < TextureHeight - 1) {
					
					if (OnMouseEndPaint != null) {
						OnMouseEndPaint();
					}
					foreach(MousePaintCopy copy in copyList) {
						copy.onMouseEndPaint();
					}
					currentLine = null;
				}
			}
		}
		
		
		// Ages every line, erases dead ones, repaints if anything was erased, and finally drops
		// empty lines other than the one being drawn.
		if (AutoRemove) {
			if (paintLines != null && paintLines.Count > 0) {
				// remover progressivamente as cores
				
				foreach(PaintLine curLine in paintLines) {
                    // A true result here raises the removal-start event and notifies copies.
                    if (curLine.UpdateStatus())
                    {
                        if (OnPaintRemoveStart != null) {
							OnPaintRemoveStart();
						}
						foreach(MousePaintCopy copy in copyList) {
							copy.onPaintRemoveStart();
						}
					}
					

					// Only lines reported dead lose points; others stay fully drawn.
					if (curLine.IsDead) {
						PlayerPaint pp = mouseObject.GetPlayerPaint();
						if (pp == null) {
							Debug.LogError("Mouse Objecto nao atribuido a este MousePaintNew");
						}

						Remove(curLine, pp);
						modificada = true;
					}
				}
			}
			
			if (redrawLines) {
				RedrawLines();
			}
			
			// remover p_line vazios
			paintLines.RemoveAll(i => (i != currentLine && i.mousePositions.Count == 0));
		}
	}

	/// <summary>
	/// EntrouUmaVez records whether the cursor was inside last frame; redrawLines is set by Remove
	/// and cleared by RedrawLines.
	/// </summary>
	bool EntrouUmaVez;
	bool redrawLines=false;
	PaintLine currentLine;
	// Devolve posicao do mouse em posicao global (2D)
	public Vector3 MousePos() {
		// In play mode the cursor object gives the position. In the editor, the mouse ray is
		// intersected with the z=0 plane, giving the origin if the ray misses it.
		if (Application.isPlaying && mouseObject != null) {
			return mouseObject.MousePos();
		}
		Ray ray = CameraPixelart.ScreenPointToRay(Input.mousePosition);
		Vector3 vecMPos = new Vector3(0,0,0);
		Plane p = new Plane(Vector3.forward, Vector3.zero);
		float dist = 0;
		if (p.Raycast(ray, out dist)) {
			vecMPos = ray.GetPoint(dist);
		}
        
		return vecMPos;
	}

	/// <summary>
	/// Set by any stamp or erasure so the texture is uploaded at most once per frame.
	/// </summary>
	private bool modificada=false;
    public void LateUpdate() {
        // Ignored entities, such as the player, have their rectangle cleared from the texture and
        // all masks (mirrored as DoPaint mirrors them) before each upload, so paint never covers them.
        if (modificada) {

        	if (ignoreEntities != null) {
                for (int i = 0; i < ignoreEntities.Length; i++) {
                    DPEntity ent = ignoreEntities[i];
                    // Lower-left corner of the entity's rectangle in texel coordinates, after
                    // subtracting its origin offset.
                    int x = (int)(ent.transform.position.x - this.transform.position.x - ent.originX);
                    int y = (int)(ent.transform.position.y - this.transform.position.y - ent.originY);
                    Tools.DrawFillRectangle(this.paintTexture, x, y, ent.width, ent.height, Color.clear);
                    Tools.DrawFillRectangle(this.mask, x, y, ent.width, ent.height, Color.clear);
                    for (int j = 0; j < NumAdditionalMask; j++) {
                        // Mirrored rectangles start at width-x-w; on a 128-wide texture an entity
                        // at x=10 with width 16 covers 10..25, and its mirror covers 102..117.
                        Tools.DrawFillRectangle(this.masks[j], reverseMask[j] ? paintTexture.width - x - ent.width : x, reverseMaskV[j] ? paintTexture.height - y - ent.height : y, ent.width, ent.height, Color.clear);
                    }
                }
            }
			// Uploads without mipmaps, after the clearing above so ignored rectangles never
			// appear.
			this.paintTexture.Apply(false);
			modificada = false;
        }
    }

    /// <summary>
    /// Builds the quads once in Awake; later changes to TextureWidth or TextureHeight do not resize
    /// them.
    /// </summary>
    private void SetupMesh()
    {
        float zLayer = 0;
        Vector3[] vertices = {
            new Vector3(0, 0, zLayer),
            new Vector3(this.TextureWidth, 0, zLayer),
            new Vector3(0, this.TextureHeight, zLayer),
            new Vector3(this.TextureWidth, this.TextureHeight, zLayer)
        };
        // Two triangles, 0-2-1 and 2-3-1, cover the rectangle and face -z, matching the normals.
        int[] triangles = { 0, 2, 1, 2, 3, 1 };
        Vector3[] normals = {
            -Vector3.forward,
            -Vector3.forward,
            -Vector3.forward,
            -Vector3.forward
        };
        Vector2[] uv = {
            new Vector2(0, 0),
            new Vector2(1, 0),
            new Vector2(0, 1),
            new Vector2(1, 1)
        };
        // uvRev swaps u, uvRevV swaps v, and uvRevHV swaps both, matching the three mirror modes
        // DoPaint applies to the extra masks.
        Vector2[] uvRev = {
            new Vector2(1, 0),
            new Vector2(0, 0),
            new Vector2(1, 1),
            new Vector2(0, 1)
        };
        Vector2[] uvRevV = {
            new Vector2(0, 1),
            new Vector2(1, 1),
            new Vector2(0, 0),
            new Vector2(1, 0)
        };
        Vector2[] uvRevHV = {
            new Vector2(1, 1),
            new Vector2(0, 1),
            new Vector2(1, 0),
            new Vector2(0, 0)
        };
        Vector4[] tan = { new Vector4(0, 0, 0, 0), new Vector4(0, 0, 0, 0), new Vector4(0, 0, 0, 0), new Vector4(0, 0, 0, 0) };

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.tangents = tan;
        mesh.uv = uv;
        mesh.triangles = triangles;
        
        // mesh reversed horizontally
        meshRev.vertices = vertices;
        meshRev.normals = normals;
        meshRev.tangents = tan;
        meshRev.uv = uvRev;
        meshRev.triangles = triangles;
        
        // mesh reversed vertically
        meshRevV.vertices = vertices;
        meshRevV.normals = normals;
        meshRevV.tangents = tan;
        meshRevV.uv = uvRevV;
        meshRevV.triangles = triangles;
        
        // mesh reversed horizontally and vertically
        meshRevHV.vertices = vertices;
        meshRevHV.normals = normals;
        meshRevHV.tangents = tan;
        meshRevHV.uv = uvRevHV;
        meshRevHV.triangles = triangles;
    }
}
