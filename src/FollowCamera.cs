/*
 * Keeps this object's X and Y equal to Tk2dCamera's, snapping on enable and then every frame,
 * while leaving its own Z unchanged.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public GameObject Tk2dCamera;
    
	void OnEnable()
	{
		// The writes are skipped only when both coordinates already match.
		if ((transform.position.x != Tk2dCamera.transform.position.x || transform.position.y != Tk2dCamera.transform.position.y))
		{
            CSTransform.SetPositionX(transform, Tk2dCamera.transform.position.x);
            CSTransform.SetPositionY(transform, Tk2dCamera.transform.position.y);
        }
    }
    
	void Update () {
		if ((transform.position.x != Tk2dCamera.transform.position.x || transform.position.y != Tk2dCamera.transform.position.y))
		{
            CSTransform.SetPositionX(transform, Tk2dCamera.transform.position.x);
            CSTransform.SetPositionY(transform, Tk2dCamera.transform.position.y);
        }
	}
}
