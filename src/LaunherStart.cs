using UnityEngine;

public class LaunherStart : MonoBehaviour {

	#region Built in methods

	// Use this for initialization
	void Start () {
        // Gives a single launch impulse in local space: 1200 up and 1400 forward.
        gameObject.rigidbody.AddRelativeForce(0, 1200, 1400);  
	}
	#endregion
}
