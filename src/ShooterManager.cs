/*
 * Fires a bullet from this object at Start, then again every shootDelay seconds until stopShooting
 * cancels the pending delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShooterManager : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float bulletPower = 10;

    public float shootDelay = 5f;
    Coroutine delayShoot;
    // Start is called before the first frame update
    void Start()
    {
        StartShooting();
    }

    void StartShooting()
    {
        var bullet = Instantiate(bulletPrefab, this.transform).GetComponent<Rigidbody2D>();
        // The direction (-1, 0.4) is not normalized, so bulletPower 10 gives a velocity of (-10,
        // 4), a speed of about 10.8.
        bullet.velocity = new Vector2(-1, 0.4f) * bulletPower;
        bullet.gravityScale = 1;
        delayShoot = StartCoroutine(delayShooting());
    }

    IEnumerator delayShooting()
    {
        yield return new WaitForSeconds(shootDelay);
        StartShooting();
    }
    public void stopShooting()
    {
        if(delayShoot != null)
        StopCoroutine(delayShoot);
    }
}
