/*
 * Handles firing and reloading a weapon with a 30-round magazine (ammo) and a reserve (maxAmmo).
 * Update reads input, starts or stops a coroutine that fires every 0.1 seconds, and drives a timed
 * reload. A HUD text and slider mirror the counts and the reload progress each frame. Firing,
 * reloading and the R key only act while Time.timeScale is exactly 1.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform bulletSpawn;
    public float bulletSpeed;
    public int maxAmmo = 300;
    public int ammo = 30;
    /// <summary>
    /// Copied from ammo at the end of each Update, so ReloadGun sees the previous frame's magazine
    /// count.
    /// </summary>
    public int currentAmmo;
    [SerializeField]
    private float counter;
    [SerializeField]
    private bool isReloading = false;
    [SerializeField]
    private bool manualReload = false;
    [SerializeField]
    private bool disableReload = false;
    /// <summary>
    /// Seconds a reload takes; Start also uses it as the slider maximum.
    /// </summary>
    private float maxCounter = 2.5f;
    public TextMeshProUGUI ammoText;
    public GameObject reloadText;
    public Slider reloadSlider;
    public GameObject reloadSliderToggle;


    void Start()
    {
        reloadSlider.maxValue = maxCounter;
        reloadSlider.value = counter;
    }

    void Update()
    {
        // Only a fresh press starts automatic fire; holding the button keeps the coroutine
        // running.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !isReloading && ammo > 0 && Time.timeScale == 1)
        {
            StartCoroutine(ShootFast());
        }
        else if (Input.GetMouseButtonUp(0) || ammo == 0 && Time.timeScale == 1)
        {
            StopAllCoroutines();
        }
        // Holds on every frame until ReloadGun finishes, so the reload timer advances frame by
        // frame.
        if (ammo == 0 && !disableReload && Time.timeScale == 1 || manualReload && !disableReload && Time.timeScale == 1) 
        {
            reloadSliderToggle.SetActive(true);
            ReloadGun();
        }
        // Manual reload is allowed only when at least one round is missing.
        int reloadThreshold = 29;
        if(Input.GetKeyDown(KeyCode.R) && ammo <= reloadThreshold && Time.timeScale == 1)
        {
            manualReload = true;
            StopAllCoroutines();
        }
        ammoText.text = "Ammo: " + ammo.ToString() + "/" + maxAmmo.ToString();
        if (reloadSlider.value != counter)
        {
            reloadSlider.value = counter; 
        }
        currentAmmo = ammo;
        if (maxAmmo > 300)
        {
            maxAmmo = 300;
        }
    }
    IEnumerator ShootFast()
    {
        while (true)
        {
            Shoot();
            yield return new WaitForSeconds(0.1f);
        }
    }

    void Shoot()
    {

        GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.transform.position, bulletPrefab.transform.rotation);
        ammo -= 1;
        Rigidbody rb = bullet.GetComponent<Rigidbody>();

        if (rb != null)
        {
            rb.velocity = bulletSpawn.forward * bulletSpeed;
        }
        else
        {
            Debug.LogWarning("Bullet prefab does not have a Rigidbody component.");
        }
    }

    void ReloadGun()
    {
        // Tops the magazine up to 30, limited by the reserve: currentAmmo 12 with maxAmmo 300
        // gives 18; currentAmmo 0 with maxAmmo 10 gives 10.
        int ammoToReload = Mathf.Min(30 - currentAmmo, maxAmmo);

        if (ammoToReload > 0)
        {
            counter += Time.deltaTime;
            isReloading = true;
            reloadText.SetActive(true);

            if (counter >= maxCounter)
            {
                reloadSliderToggle.SetActive(false);
                isReloading = false;
                ammo += ammoToReload;
                maxAmmo -= ammoToReload;

                // Nothing in this class clears disableReload, so an empty reserve ends reloading.
                if (maxAmmo <= 0)
                {
                    maxAmmo = 0;
                    disableReload = true;
                }

                counter = 0;
                manualReload = false;
                reloadText.SetActive(false);
            }
        }

    }
}
