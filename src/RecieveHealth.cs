/*
 * On AddHealth, passes heathToAdd to the object tagged "GamePlayController" and then destroys its
 * own GameObject.
 */
using UnityEngine;

public class RecieveHealth : MonoBehaviour
{

    #region Local variables

    public float heathToAdd = 20;
    #endregion

    #region Built in methods
    
    void AddHealth()
    {
        GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("AddHealth", heathToAdd, SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }
    #endregion
}
