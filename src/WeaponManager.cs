using UnityEngine;

/// <summary>
/// Receives the weapon commands that GamePlayController sends: selects, zooms and fires the weapon of
/// the defender in play, and saves the selected index in "SelectedWeaponOfPlayer".
/// </summary>
public class WeaponManager : MonoBehaviour {

	#region Local variables
    public GameObject[] weapons;
    public Camera playerCamera;
    public GameObject muzzleFlash;
    public AudioClip fireClip;
    public float normalFieldOfView = 60;
    public float zoomFieldOfView = 30;
    /// <summary>
    /// Seconds between two shots while the shoot button is held.
    /// </summary>
    public float fireInterval = 0.2f;
    int selectedWeapon;
    bool zoomed;
    bool shooting;
    float nextShotTime;
	#endregion

	#region Built in methods

        // Use this for initialization
        void Start()
        {
            // Every defender's remembered weapon starts at 0 in GamePlayController.
            SelectedWeaponUpdate(0);
            DisableZoom();
        }

        // Update is called once per frame
        void Update()
        {
            if (shooting && Time.time >= nextShotTime)
            {
                Fire();
            }
        }
	#endregion

	#region User defined functions
        /// <summary>
        /// Shows only the selected weapon and saves its index for the defender switch.
        /// </summary>
        void SelectedWeaponUpdate(int weaponIndex)
        {
            selectedWeapon = weaponIndex;
            for (int i = 0; i < weapons.Length; i++)
            {
                weapons[i].SetActive(i == selectedWeapon);
            }
            PlayerPrefs.SetInt("SelectedWeaponOfPlayer", selectedWeapon);
        }

        void ChangeWeapon()
        {
            SelectedWeaponUpdate((selectedWeapon + 1) % weapons.Length);
        }

        void Zoom()
        {
            zoomed = !zoomed;
            playerCamera.fieldOfView = zoomed ? zoomFieldOfView : normalFieldOfView;
        }

        void DisableZoom()
        {
            zoomed = false;
            playerCamera.fieldOfView = normalFieldOfView;
        }

        /// <summary>
        /// Fires now and then every fireInterval seconds until StopShoot.
        /// </summary>
        void Shoot()
        {
            shooting = true;
            Fire();
        }

        void StopShoot()
        {
            shooting = false;
            muzzleFlash.SetActive(false);
        }

        void Fire()
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                audio.PlayOneShot(fireClip);
            }
            muzzleFlash.SetActive(true);
            nextShotTime = Time.time + fireInterval;
        }
	#endregion
}
