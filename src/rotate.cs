using UnityEngine;

public class rotate : MonoBehaviour {
	public float speed = 10.0f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// speed is in degrees per second around the local y axis.
		transform.Rotate(new Vector3(0, speed*Time.deltaTime, 0));
	}
}
