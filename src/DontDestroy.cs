/*
 * Keeps a single audio object alive across scene loads, playing at full volume in level 1 and 0.3
 * elsewhere.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
    public static bool loaded = false;
	// Use this for initialization
	void Start () {
        if (!loaded)
        {
            DontDestroyOnLoad(gameObject);
            loaded = true;
        }
        else
        {
            // The static flag is already set, so this copy is a duplicate and removes itself.
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Application.loadedLevel == 1)
        {
            gameObject.audio.volume = 1;
        }
        else
        {
            gameObject.audio.volume = 0.3f;
        }
	}
}
