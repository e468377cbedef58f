/*
 * Flashes a star at random intervals, showing it for one second while it spins and grows from
 * scale 2 toward 4.
 */
using UnityEngine;

public class star : MonoBehaviour {
	private float timer = 0;
	private float delay = 0;
	
	void Start () {
		delay = Random.Range(0,60);
		delay /= 10;
		timer = Time.timeSinceLevelLoad+delay;
		delay = Random.Range(0,180);
		delay /= 10;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer + delay < Time.timeSinceLevelLoad){
			timer = Time.timeSinceLevelLoad;
			// Integer Random.Range excludes the maximum, so gaps run 2.0 to 19.9 s.
			delay = Random.Range(20,200);
			delay /= 10;
			renderer.enabled = true;
		}else if (timer +1 < Time.timeSinceLevelLoad) {
			renderer.enabled = false;
		}else{
			transform.Rotate(new Vector3(0, -2, 0));
			transform.localScale = new Vector3(2,2,2)*(Time.timeSinceLevelLoad-timer+1);
		}
	}
}
