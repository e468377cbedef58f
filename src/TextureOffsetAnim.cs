/*
 * Cycles a material's texture offset through four quarter-width steps, 0.25 s each, on a 1.25 s
 * loop.
 */
using UnityEngine;

public class TextureOffsetAnim : MonoBehaviour
{

		public Material mate;
	
		// Update is called once per frame
		void Update ()
		{
				float x = Time.timeSinceLevelLoad % 1.25f;
				// With x in [1, 1.25), e.g. t = 3.6, no branch runs, so the last offset holds.
				if (x < 0.25f) {
						mate.mainTextureOffset = new Vector2 (0, 0);
				} else if (x < 0.5f) {
						mate.mainTextureOffset = new Vector2 (0.25f, 0);
				} else if (x < 0.75f) {
						mate.mainTextureOffset = new Vector2 (0.5f, 0);
				} else if (x < 1) {
						mate.mainTextureOffset = new Vector2 (0.75f, 0);
				}
		}
}
