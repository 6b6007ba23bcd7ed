/*
 * Scatters wall pieces once, in Start, by pushing each rigidbody right with a random vertical kick
 * scaled by power.
 */
using UnityEngine;

/// <summary>
/// plays the destroy animation of the wall.
/// </summary>
public class DestroyAnimation : MonoBehaviour
{
    [HideInInspector] public float power = 500f;

    public Rigidbody2D[] crumbles = default; // gets all the rigidbody

    private void Start()
    {
        Play();
    }

    /// <summary>
    /// Play the animation
    /// </summary>
    public void Play()
    {
        // iterate all crumbles
        for (int i = 0; i < crumbles.Length; i++)
        {
            Rigidbody2D rigid = crumbles[i];
            // The int overload of Random.Range gives -10 to 9, so with power 500 a roll of 4
            // pushes by (500, 2000).
            Vector2 force = new Vector2(1f, Random.Range(-10, 10));
            rigid.AddForce(force * power);
        }
    }
}
