using UnityEngine;

public class CameraRotate : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        // Rotates about the camera's own position, so it turns in place at 10 degrees per second.
        Camera.main.transform.RotateAround(Camera.main.transform.position, new Vector3(0.0F, 1.0F, 0.0F), Time.deltaTime * 10.0F);
	}
}
