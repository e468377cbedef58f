using UnityEngine;

public class CamGUI : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copying the pose each frame keeps this camera aligned with the main camera.
        gameObject.transform.position = Camera.mainCamera.gameObject.transform.position;
        gameObject.transform.rotation = Camera.mainCamera.gameObject.transform.rotation;
	}
}
