/*
 * Lets an eagle hold the ball for upgrade.eagleFlight seconds and then throw it. CarryBall marks
 * the ball as carried and starts the release timer, while Update pins the ball five units below
 * the eagle every frame. On release, the ball keeps its x speed plus eagleThrowPower and gets
 * eagleThrowHeight as its y speed, and the eagle is destroyed.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// This is the skill class of the eagle critter
/// </summary>
public class EagleSkill : MonoBehaviour
{
    public float launchPower = 10;
    public float carryTimer = 5f;
    public UpgradeData upgrade = default;
    private BallManager ball = default;
    private bool carryBall = default;
    private Vector2 prevVelocity;

    private void Start()
    {
        ball = Singleton<BallManager>.Instance;
    }

    public void CarryBall()
    {
        ball.isCarried = true;
        prevVelocity = ball.rigid.velocity; // saves the velocity
        carryBall = true;
        StartCoroutine(launchTheBall());
    }

    private IEnumerator launchTheBall()
    {
        yield return new WaitForSeconds(upgrade.eagleFlight);
        carryBall = false;
        Vector2 newForce = new Vector2(ball.rigid.velocity.x + Singleton<ObjectDatabase>.Instance.eagleThrowPower, Singleton<ObjectDatabase>.Instance.eagleThrowHeight);
        ball.rigid.velocity = newForce;
        Destroy(gameObject);
    }

    private void Update()
    {
        // lock the ball position in the middle of the wings of the eagle when flying
        if (carryBall)
        {
            ball.transform.position = new Vector2(transform.position.x, transform.position.y - 5);
        }
    }
}
