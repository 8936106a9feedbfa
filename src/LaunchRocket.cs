/*
 * Spawns a Rocket copy at the Position object's location, facing this object's rotation, when
 * LaunchRocketNow is invoked.
 */
using UnityEngine;

public class LaunchRocket : MonoBehaviour {

	#region Local variables

     public GameObject Rocket;
     public GameObject Position;
	#endregion
	
	#region Local methods

        void LaunchRocketNow()
        {
            Instantiate(Rocket, Position.transform.position, transform.rotation); 
        }

	#endregion
}
