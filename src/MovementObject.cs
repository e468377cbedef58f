/*
 * Drives owner along a line between startPosition and finishPosition, one Animate call per step.
 * With moveOnce it halts at the finish and clears isActive; otherwise it turns around and heads
 * back.
 */
using UnityEngine;

[System.Serializable]
public class MovementObject {
	public Transform owner;
	public float timeOffset = 0.0F;
	public Vector3 startPosition = Vector3.zero;
	public Vector3 finishPosition = Vector3.one;
	public float moveSpeed = 1.0F;
	public float moveEndMagnitute = 1.0F;
	public bool moveOnce = false;
	public bool reverseImage = true;
	public bool isActive = true;
	private float lastTime;
	
	public void Init() {
		owner.localPosition = startPosition;
	}
	
	public void Animate(float time) {
		time += timeOffset;
		// Only a later time than the last call moves the object, so repeated or earlier times do
		// nothing; FlipPos sets that reference time without adding timeOffset.
		if(time > lastTime) {
			float diffTime = time - lastTime;
			lastTime = time;
			
			Vector3 tmpVector = owner.localPosition;
			tmpVector = Vector3.Lerp(tmpVector,finishPosition,diffTime * moveSpeed);
			
			
			if((finishPosition - tmpVector).magnitude < moveEndMagnitute) {
				if(moveOnce) { 
					tmpVector = finishPosition;
					isActive = false;
				} else {
					Vector3 tmp = startPosition;
					startPosition = finishPosition;
					finishPosition = tmp;
					if(reverseImage) {
						owner.Rotate(new Vector3(0,180,0));
					}
				}
			}			
			owner.localPosition = tmpVector;
		}
	}

	public void FlipPos(float time) {
		Vector3 tmp = startPosition;
		startPosition = finishPosition;
		finishPosition = tmp;
		lastTime = time;
	}
}
