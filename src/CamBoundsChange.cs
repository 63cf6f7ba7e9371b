/*
 * Moves a CameraFollowTarget to new bounds when the player touches this object's DPEntity. Update
 * raises OnChange, and its handler (attached in Start) assigns camBounds at once, starts a short
 * fade, and applies the bounds rect through MudaBounds after ChangeDelay seconds.
 */
using UnityEngine;

public class CamBoundsChange : MonoBehaviour
{
    public delegate void CamBoundsChangeEvent();

    public CameraFollowTarget cam;
    public CameraBounds newBounds;
    DPEntity dpe;
    public event CamBoundsChangeEvent OnChange;
    public float ChangeDelay;

    // Use this for initialization
    void Start()
    {
        dpe = GetComponent<DPEntity>();
        OnChange += HandleOnChange;
    }

    void HandleOnChange()
    {
        cam.camBounds = newBounds;
        GameManager.Instance.CreateFadeImageInOut(0.1f);
        Invoke("MudaBounds", ChangeDelay);
    }

    void MudaBounds()
    {
        Debug.Log("mudou para " + newBounds);
        cam.SetCameraBoundsRect(newBounds);
    }

    void Update()
    {
        if (newBounds == null)
            return;

        // The handler assigns camBounds immediately, so the inequality check stops the event from
        // firing again on later frames while the player stays inside.
        if (dpe.Collide("player", dpe.x, dpe.y) != null && cam.camBounds != newBounds && OnChange != null)
        {
            OnChange();
        }
    }
}
