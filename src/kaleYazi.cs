/*
 * After a collider named top enters this trigger, draws background[0] and texts[0] on every GUI
 * pass; den is never cleared here.
 */
using UnityEngine;

public class kaleYazi : MonoBehaviour {
	public bool den = false;
	public Texture2D[] background;
	public Texture2D[] texts;
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "top")
		{
			den = true;
		}
	}
	void OnGUI()
	{
		if(den)
		{
			// Sizes scale with screen height, while the top edge scales with screen width.
			GUI.DrawTexture(new Rect(Screen.width*0.5f - Screen.height*0.25f,Screen.width*0.25f,Screen.height*0.462f,Screen.height*0.358f),background[0]);
			GUI.DrawTexture(new Rect(Screen.width*0.5f - Screen.height*0.195f,Screen.width*0.44f,Screen.height*0.419f,Screen.height*0.108f),texts[0]);
		}
	}
}
