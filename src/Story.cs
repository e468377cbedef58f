/*
 * Hides storyObjects in Start, then Update reveals them in order, one per delay seconds; at the
 * nextPage-th reveal, objects tagged storyPage1 are hidden again. Once all are shown and one more
 * delay passes, or on any Fire1 press, it fades to gameScene2.
 */
using UnityEngine;

public class Story : MonoBehaviour
{
		public GameObject[] storyObjects;
		int index = 0;
		public float delay = 0.5f;
		/// <summary>
		/// Starting at -1 makes the first reveal happen on the first Update.
		/// </summary>
		float timer = -1;
		public int nextPage = 5;
		// Use this for initialization
		void Start ()
		{
				foreach (GameObject g in storyObjects) {
						g.active = false;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (index < storyObjects.Length) {
						if (timer + delay < Time.timeSinceLevelLoad / Time.timeScale) {
								storyObjects [index].active = true;
								index++;
								timer = Time.timeSinceLevelLoad;
								if (index == nextPage) {
										foreach (GameObject g in storyObjects) {
												if (g.tag == "storyPage1") {
														g.active = false;
												}
										}
								}
						}
				} else if (timer + delay < Time.timeSinceLevelLoad / Time.timeScale) {
						AutoFade.LoadLevel ("gameScene2", 0.5f, 0.5f, Color.white);
				}

				if (Input.GetButtonDown ("Fire1")) {
						AutoFade.LoadLevel ("gameScene2", 0.5f, 0.5f, Color.white);
				}
		}
}
