/*
 * Keeps this camera's orthographic size matched to a parent camera, which defaults to the Camera
 * on the transform's parent. When LateUpdate sees a difference, it copies the size, optionally
 * copies the projection matrix, and optionally rebuilds a point-filtered render texture sized to
 * the parent's view as this camera's target.
 */
using UnityEngine;

public class CameraCopyZoom : MonoBehaviour {
	public Camera parent;
	public bool copyProjectionMatrix;
	public bool createRenderTexture;
	private Camera cam;
	private RenderTexture rt;

	// Use this for initialization
	void Start () {
		cam = GetComponent<Camera>();
		
		if(parent == null) 
		{
		  parent = transform.parent.GetComponent<Camera>();
		}
		
		if(createRenderTexture)
		{
			CreateRenderTexture();
		}
	}
	
	void CheckRenderTexture()
	{
		if(createRenderTexture && rt != null &&  !rt.IsCreated())
		{
			rt.Create();
		}
	}
	
	void CreateRenderTexture()
	{
		// The texture size is the parent's view in world units, so orthographicSize 90 and aspect
		// 16/9 give a 320 by 180 texture.
		int height = Mathf.RoundToInt(2.0f*parent.orthographicSize);
		int width =  Mathf.RoundToInt(parent.aspect * height);
		Debug.Log("Width=" + width);
		Debug.Log("Height=" + height);
		rt = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
		rt.filterMode = FilterMode.Point;
		
		rt.isPowerOfTwo = false;
		
		GetComponent<Camera>().targetTexture = rt;
		
		CheckRenderTexture ();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		if(parent != null && cam.orthographicSize != parent.orthographicSize)
		{
			
			cam.orthographicSize = parent.orthographicSize;
			
			if(copyProjectionMatrix)
			{
				cam.projectionMatrix = parent.projectionMatrix;
			}
			
			if(createRenderTexture)
			{
				// The previous texture is released before it is replaced.
				rt.Release();
				CreateRenderTexture();
			}
		}
	}
}
