/*
 * Relays this object's collisions and trigger entries to the controller object as messages
 * carrying the contact data.
 */
using UnityEngine;

public class BallCollision : MonoBehaviour {
    public GameObject controller;

    void OnCollisionEnter(Collision coll) {
        controller.SendMessage("OnBallCollided", coll);
    }

    void OnTriggerEnter(Collider col) {
        controller.SendMessage("OnBallTriggered", col);
    }
}
