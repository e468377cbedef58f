/*
 * Eases owner's local Euler rotation from startRotation toward finishRotation, one Animate call
 * per step, and then either holds finishRotation or swaps the two rotations to swing back. Init
 * applies startRotation, and FlipRot swaps the ends and resets the time reference.
 */
using UnityEngine;

[System.Serializable]
public class RotationObject {
	public Transform owner;
	public float timeOffset = 0.0F;
	public Vector3 startRotation = Vector3.zero;
	public Vector3 finishRotation = Vector3.zero;
	public float rotationSpeed = 1.0F;
	public float rotationEndMagnitute = 1.0F;
	public bool rotationOnce = false;
	public bool reverseImage = true;
	public bool isActive = true;
	private float lastTime;
	
	public void Init() {
		Quaternion tmpRotation = new Quaternion();
		tmpRotation.eulerAngles = startRotation;
		owner.localRotation = tmpRotation;
	}
	
	public void Animate(float time) {
		time += timeOffset;
		// A call whose time plus timeOffset is not past the previous one changes nothing.
		if(time > lastTime) {
			float diffTime = time - lastTime;
			lastTime = time;
			
			// Euler angles come back in 0..360, so an angle more than half a turn above
			// finishRotation is taken one turn lower; a negative finish such as -30 is then reached.
			Vector3 tmpVector = owner.localRotation.eulerAngles;
			if (tmpVector.x > finishRotation.x + 180) tmpVector.x -= 360;
			if (tmpVector.y > finishRotation.y + 180) tmpVector.y -= 360;
			if (tmpVector.z > finishRotation.z + 180) tmpVector.z -= 360;
			tmpVector = Vector3.Lerp(tmpVector,finishRotation,diffTime * rotationSpeed);
			
			
			// A leg ends once the remaining Euler difference drops below rotationEndMagnitute;
			// without rotationOnce the object is left short of the target and Lerps back toward
			// the old start.
			if((finishRotation - tmpVector).magnitude < rotationEndMagnitute) {
				if(rotationOnce) { 
					tmpVector = finishRotation;
					isActive = false;
				} else {
					Vector3 tmp = startRotation;
					startRotation = finishRotation;
					finishRotation = tmp;
					if(reverseImage) {
						owner.Rotate(new Vector3(0,180,0));
					}
				}
			}			
			Quaternion tmpRotation = new Quaternion();
			tmpRotation.eulerAngles = tmpVector;
			owner.localRotation = tmpRotation;
		}
	}

	public void FlipRot(float time) {
		Vector3 tmp = startRotation;
		startRotation = finishRotation;
		finishRotation = tmp;
		lastTime = time;
	}
}
