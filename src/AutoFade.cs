/*
 * Fades a full-screen overlay in to a colour, loads the level once the screen is covered, then
 * fades out and destroys itself. The one static instance makes a second call a no-op while a fade
 * runs. DontDestroyOnLoad keeps the fader through the load so that the fade-out can finish in the
 * new scene.
 */
using UnityEngine;
using System.Collections;

public class AutoFade : MonoBehaviour {
	private static AutoFade m_Instance = null;
	private Texture2D m_Overlay;
	private Color m_Color;
	private float m_Alpha = 0;
	
	// Fades the screen to the colour, loads the level and fades back. Calls made while a fade runs
	// do nothing.
	public static void LoadLevel (string level, float fadeOutTime, float fadeInTime, Color color) {
		if (m_Instance != null) return;
		GameObject fader = new GameObject("AutoFade");
		DontDestroyOnLoad(fader);
		m_Instance = fader.AddComponent<AutoFade>();
		m_Instance.m_Overlay = new Texture2D(1,1);
		m_Instance.m_Overlay.name = "fade";
		m_Instance.m_Color = color;
		m_Instance.StartCoroutine(m_Instance.Fade(level, fadeOutTime, fadeInTime));
	}
	
	private IEnumerator Fade (string level, float fadeOutTime, float fadeInTime) {
		while (m_Alpha < 1) {
			yield return null;
			// The step is deltaTime / fadeOutTime: at 0.5 s and 1/60 s frames, alpha reaches 1
			// after 30 frames.
			m_Alpha = Mathf.Min(1, m_Alpha + Time.deltaTime / fadeOutTime);
		}
		Application.LoadLevel(level);
		while (m_Alpha > 0) {
			yield return null;
			m_Alpha = Mathf.Max(0, m_Alpha - Time.deltaTime / fadeInTime);
		}
		Destroy(gameObject);
	}
	
	void OnGUI () {
		GUI.color = new Color(m_Color.r, m_Color.g, m_Color.b, m_Alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_Overlay);
		// The colour is reset so that other GUI drawn later is not tinted.
		GUI.color = Color.white;
	}
}
