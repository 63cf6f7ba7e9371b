/*
 * Shows a MousePaintNew's paint texture on this object's mesh. At Start it builds a material from
 * that texture, picks one of four meshes from the two reverse flags, sets this entity's mask from
 * the same MaskNum and flags, and adds itself to the source's copyList. The on* methods raise the
 * matching event only when a handler is attached.
 */
using UnityEngine;

[RequireComponent(typeof (DPEntity))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("DP2/Mouse Paint copy"),]
public class MousePaintCopy : MonoBehaviour {

	public MousePaintNew mousePaint;

	public int TextureWidth = 128;

	public int TextureHeight = 128;

	public int MaskNum;

	public bool IsReverseHorizontal;

	public bool IsReverseVertical;

	private DPEntity dpe;

	public event PaintEvent OnMouseEnter;
	public event PaintEvent OnMouseExit;
	public event PaintEvent OnMouseStartPaint;
	public event PaintEvent OnMouseEndPaint;
	public event PaintEvent OnPaintRemoveStart;
	public event PaintEvent OnPaintRemoveEnd;
	public event PaintEvent2 OnPaintRemove;
    public event PaintEvent2 OnPaint;

    public void onPaint(Vector3 pos)
    {
        if (OnPaint != null)
            OnPaint(pos);
    }

    public void onPaintRemove(Vector3 pos)
    {
        if (OnPaintRemove != null)
            OnPaintRemove(pos);
    }

	public void onMouseEnter()
	{
		if (OnMouseEnter != null)
			OnMouseEnter();
	}

	public void onMouseExit()
	{
		if (OnMouseExit != null)
			OnMouseExit();
	}

	public void onMouseStartPaint()
	{
		if (OnMouseStartPaint != null)
			OnMouseStartPaint();
	}


	public void onMouseEndPaint()
	{
		if (OnMouseEndPaint != null)
			OnMouseEndPaint();
	}

	public void onPaintRemoveStart()
	{
		if (OnPaintRemoveStart != null)
			OnPaintRemoveStart();
	}



	public void onPaintRemoveEnd()
	{
		if (OnPaintRemoveEnd != null)
			OnPaintRemoveEnd();
	}





	// Use this for initialization
	void Start () {

		dpe = GetComponent<DPEntity>();

		MeshRenderer mr = GetComponent<MeshRenderer>();
		// Each copy gets its own new material, found by shader name, on its sharedMaterial.
		mr.sharedMaterial = new Material(Shader.Find("DP/UnlitTransparentColor"));
		mr.sharedMaterial.mainTexture = mousePaint.GetPaintTexture();

		MeshFilter mf = GetComponent<MeshFilter>();
		// The flags select the mesh: horizontal only gives GetMeshRev, vertical only GetMeshRevV,
		// both GetMeshRevHV, neither GetMesh.
		if (IsReverseHorizontal && !IsReverseVertical)
		{
			mf.sharedMesh = mousePaint.GetMeshRev();
		}
		else if (!IsReverseHorizontal && IsReverseVertical)
		{
			mf.sharedMesh = mousePaint.GetMeshRevV();
		}
		else if (IsReverseHorizontal && IsReverseVertical)
		{
			mf.sharedMesh = mousePaint.GetMeshRevHV();
		}
		else
		{
			mf.sharedMesh = mousePaint.GetMesh();
		}

		// SetReverseMask runs before GetMask, with the same MaskNum and flags used for the mesh.
		mousePaint.SetReverseMask(MaskNum, IsReverseHorizontal, IsReverseVertical);
		dpe.mask = mousePaint.GetMask(MaskNum);
		
		// Registration happens only in Start, so the copy joins copyList on its first frame.
		mousePaint.copyList.Add(this);

	}

    public delegate void PaintEvent();

    public delegate void PaintEvent2(Vector3 pos);
}
