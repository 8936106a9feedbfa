/*
 * Start and the three ad methods all have empty bodies, so calling them has no effect.
 */
using UnityEngine;

public class OurAdController : MonoBehaviour {

	#region Built in methods

	// Use this for initialization
	void Start () {
	}
	
    void HideAdmobBanner()
    {
    }

    void ShowAdmobBanner()
    {
    }

    void ShowAdmobInter()
    {
    }
	#endregion
}
