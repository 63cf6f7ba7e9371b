using UnityEngine;

/// <summary>
/// Each effect method is empty, so calling them currently changes nothing.
/// </summary>
public class CameraEffects : MonoBehaviour {

	private PlatformController pc;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//effects:
	void EnableScreenEffects(bool state){
	}
	
	void MotionBlurEnable(bool state){
	}
	
	void MotionBlurValue(float val){
	}
	
	void BlurEnable(bool state){
	}
	void BlurValue(float val){
	}
	
	void BloomEnable(bool state){
	}
	void BloomValue(float val){
	}
}
