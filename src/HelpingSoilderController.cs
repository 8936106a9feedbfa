/*
 * Drives a helper soldier with two states. While Searching it picks a random object tagged "Wave1"
 * as its target. While Attacking it faces that target until the target's tag changes, then
 * searches again. Each frame the animation follows the state, and each start of the firing clip
 * flashes the gun light and plays the fire sound.
 */
using System;
using System.Collections;
using UnityEngine;

public class HelpingSoilderController : MonoBehaviour
{
	#region

	public enum helperMode { Attacking, Searching };
	helperMode selfMode;
	public AudioClip fireClip;
	GameObject targetToAttack;
	public GameObject lightOfGun;
	#endregion
    #region Built in methods

        // Use this for initialization
        void Start()
        {
            selfMode = helperMode.Searching;
            // Because the firing clip loops, it keeps playing during an attack, so the flash and
            // sound happen when attacking begins rather than on every loop.
            animation["MR_Fire_squat"].wrapMode=WrapMode.Loop;
        }
	
        // Update is called once per frame
        void Update()
        {
            if (selfMode == helperMode.Searching)
            {
                GameObject[] tempAttackingObject = GameObject.FindGameObjectsWithTag("Wave1");
                if (tempAttackingObject.Length > 0)
                {
                    targetToAttack = tempAttackingObject[UnityEngine.Random.Range(0, tempAttackingObject.Length)];
                    selfMode = helperMode.Attacking;
                }
            }
            else if (selfMode == helperMode.Attacking)
            {
                // A target whose tag is no longer "Wave1" counts as gone, and the helper goes back
                // to searching.
                if (targetToAttack.tag == "Wave1")
                    transform.LookAt(targetToAttack.transform.position);
                else
                    selfMode = helperMode.Searching;
            }

            if (selfMode == helperMode.Searching)
            {
                if(!animation.IsPlaying("MR_IDLE"))
                {
                    animation.Play("MR_IDLE");
                }
            }
            else if (selfMode == helperMode.Attacking)
            {
                if(!animation.IsPlaying("MR_Fire_squat"))
                {
                    LightOfGunON();
                    animation.Play("MR_Fire_squat");
                }
            }
        }
    public IEnumerator LightOnForGun()
    {
        if (PlayerPrefs.GetInt( "Sound" )==1)
        {
            audio.PlayOneShot(fireClip);
        }
        lightOfGun.SetActive(true);
        // The light stays on for 0.02 seconds of scaled game time.
        yield return new WaitForSeconds(0.02f);
        lightOfGun.SetActive(false);
    }
    public void LightOfGunON()
    {
        StartCoroutine(LightOnForGun());
    }
    #endregion
}
