using System.Collections;
using UnityEngine;

/// <summary>
/// Blinks a sprite on the BlinkSpriteMethod message that GamePlayController sends when a defender or
/// the target is hit.
/// </summary>
public class BlinkSprite : MonoBehaviour {

	#region Local variables
    public GameObject sprite;
    public int blinkCount = 3;
    public float blinkTime = 0.1f;
	#endregion

	#region User defined functions
        void BlinkSpriteMethod()
        {
            StartCoroutine(Blink());
        }

        /// <summary>
        /// Toggles the sprite an even number of times, so it ends shown or hidden as before, even
        /// when blinks overlap.
        /// </summary>
        IEnumerator Blink()
        {
            for (int i = 0; i < blinkCount * 2; i++)
            {
                sprite.SetActive(!sprite.activeSelf);
                yield return new WaitForSeconds(blinkTime);
            }
        }
	#endregion
}
