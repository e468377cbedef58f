/*
 * Spins a body by mouse drag around a fixed screen pivot: a Fire1 press records the cursor angle,
 * and while held each frame's angle change is added to the z angular velocity.
 */
using UnityEngine;

public class topDonme : MonoBehaviour
{
		float lastAngle;
		float angle;
		float posX;
		float posY;
		// Use this for initialization
		void Start ()
		{
				gameObject.rigidbody.angularVelocity = new Vector3 (0, 0, 1);
				posX = Screen.width / 2 - (Screen.height * 0.22f);
				posY = Screen.height * 0.25f;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Input.GetButtonDown ("Fire1")) {
						// Atan alone spans -90 to 90; adding 180 left of the pivot then wrapping
						// covers 0 to 360, e.g. dx = -10, dy = 10 gives 135.
						lastAngle = Mathf.Atan ((Input.mousePosition.y - posY) / (Input.mousePosition.x - posX)); 
						lastAngle = lastAngle * 180 / Mathf.PI;
						if ((Input.mousePosition.x - posX) < 0) {
								lastAngle += 180;
						}
						lastAngle = ((lastAngle + 360) % 360);
				}
				if (Input.GetButton ("Fire1")) {
						angle = Mathf.Atan ((Input.mousePosition.y - posY) / (Input.mousePosition.x - posX)); 
						angle = angle * 180 / Mathf.PI;
						if ((Input.mousePosition.x - posX) < 0) {
								angle += 180;
						}
						angle = ((angle + 360) % 360);
						if (Mathf.Abs(angle - lastAngle)  < 100)
								gameObject.rigidbody.angularVelocity = new Vector3 (0, 0, gameObject.rigidbody.angularVelocity.z + (angle - lastAngle));
						lastAngle = angle;
				}
		}
}
