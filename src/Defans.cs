using UnityEngine;

public class Defans : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // This turns 2 degrees per frame about local y, so spin speed depends on frame rate.
        transform.Rotate(new Vector3(0, -2,0 ));
	}
}
