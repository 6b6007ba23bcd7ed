/*
 * Start calls Play once, and Play pushes each crumble Rigidbody2D with its own random force scaled
 * by power.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class CoinDropAnimation : MonoBehaviour
{
    [HideInInspector]
    public float power = 500f;

    public Rigidbody2D[] crumbles;

    // Start is called before the first frame update
    void Start()
    {
        Play();
    }

    public void Play()
    {
        for (int i = 0; i < crumbles.Length; i++)
        {
            var rb = crumbles[i];
            // Integer Random.Range excludes its maximum, so x falls in -5..4 and y in 5..14 before
            // scaling.
            Vector2 force = new Vector2(Random.Range(-5, 5), Random.Range(5, 15));
            rb.AddForce(force * power);
        }
    }
}
