/*
 * Draws a parallax backdrop as one quad whose material, built from the "DP/BackdropTexture"
 * shader, is fed the main camera position, scroll factors and clamp flags. Awake snaps the object
 * to whole units and creates the material and mesh that Update and OnWillRenderObject later reach
 * through the renderer. Outside play mode, Update rebuilds the quad and pushes the shader values
 * every frame; at render time, OnWillRenderObject pushes them again.
 */
using UnityEngine;

//
// Backdrop image with parallax
//
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("DP/DP Backdrop")]
public class DPBackdrop : MonoBehaviour
{
	public float scrollX = 0;
	public float scrollY = 0;
	public int depth = 0;
	public bool clampX = false;
	public bool clampY = true;
	public float RectWidth = 1;
	public float RectHeight = 1;
	public Texture2D Image = null;

	Mesh mesh;

	void Awake ()
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3(Mathf.Floor(pos.x), Mathf.Floor(pos.y), Mathf.Floor(pos.z));

		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.sharedMaterial = new Material(Shader.Find("DP/BackdropTexture"));
		// A higher depth gives a lower queue, so the backdrop draws earlier; depth 10 gives queue
		// 990.
		meshRenderer.sharedMaterial.renderQueue = 1000 - depth;
		meshRenderer.sharedMaterial.mainTexture = Image;

		MeshFilter meshFilter = GetComponent<MeshFilter>();
		mesh = new Mesh();
		meshFilter.sharedMesh = mesh;
		SetupMesh();
	}

	void Update ()
	{
		// Avoid changes during play
		if (!Application.isPlaying)
		{
			// Rebuilding each edit-mode frame lets inspector changes to RectWidth and RectHeight
			// show at once.
			SetupMesh();

			if (Image == null)
			{
				return;
			}

			// The camera position is shifted by half the screen size and measured in texture
			// sizes: camera x 1000, screen width 800 and image width 600 give (1000 - 400) / 600 =
			// 1.0.
			GetComponent<Renderer>().sharedMaterial.SetFloat("_CamPosX", (Camera.main.transform.position.x - Screen.width * 0.5f) / Image.width);
			GetComponent<Renderer>().sharedMaterial.SetFloat("_CamPosY", (Camera.main.transform.position.y - Screen.height * 0.5f) / Image.height);
			GetComponent<Renderer>().sharedMaterial.SetFloat("_ScrollFactorX", scrollX);
			GetComponent<Renderer>().sharedMaterial.SetFloat("_ScrollFactorY", scrollY);
			if (clampX)
			{
				GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampX", 1.0f);
			}
			else
			{
				GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampX", 0.0f);
			}
			if (clampY)
			{
				GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampY", 1.0f);
			}
			else
			{
				GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampY", 0.0f);
			}
		}
	}

	void OnWillRenderObject()
	{
		if (Image == null)
		{
			return;
		}
		
		// Reapplied before each render, so depth changes made during play still take effect.
		GetComponent<Renderer>().sharedMaterial.renderQueue = 1000 - depth;
		GetComponent<Renderer>().sharedMaterial.SetFloat("_CamPosX", (Camera.main.transform.position.x - Screen.width * 0.5f) / Image.width);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_CamPosY", (Camera.main.transform.position.y - Screen.height * 0.5f) / Image.height);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_ScrollFactorX", scrollX);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_ScrollFactorY", scrollY);
		if (clampX)
		{
			GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampX", 1.0f);
		}
		else
		{
			GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampX", 0.0f);
		}
		if (clampY)
		{
			GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampY", 1.0f);
		}
		else
		{
			GetComponent<Renderer>().sharedMaterial.SetFloat("_ClampY", 0.0f);
		}
	}

	void SetupMesh ()
	{
		Vector3[] verts = new Vector3[4];

		// The quad spans -1 to 1 locally, before the transform's scale.
		float DIST = 1;

		verts [0] = new Vector3(-DIST, -DIST, 0.0F);
		verts [1] = new Vector3(DIST, -DIST, 0.0F);
		verts [2] = new Vector3(-DIST, DIST, 0.0F);
		verts [3] = new Vector3(DIST, DIST, 0.0F);
		
		int[] tris = new int[6] { 0, 2, 1, 2, 3, 1 };
		
		Vector3[] normals = new Vector3[4] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward };
		
		// RectWidth and RectHeight set the UV range across the quad.
		Vector2[] uv = new Vector2[4] { new Vector2(0,0), new Vector2(RectWidth,0), new Vector2(0,RectHeight), new Vector2(RectWidth,RectHeight) };

		mesh.Clear();
		mesh.vertices = verts;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = tris;
		// Near-infinite bounds keep frustum culling from ever skipping the quad.
		mesh.bounds = new Bounds(Vector3.zero, Vector3.one * float.MaxValue);
	}
}
