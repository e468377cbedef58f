/*
 * On start, immediately fades into menuScene with half-second fade timings.
 */
using UnityEngine;

public class loader : MonoBehaviour {
	
	void Start () {
		AutoFade.LoadLevel ("menuScene", 0.5f, 0.5f, Color.white);
	}
}
