/*
 * Moves a critter alongside the launched ball. It waits until the ball is launched and closer than
 * distanceToStartRunning, then loosens its constraints and runs at the ball's x speed plus a
 * random offset, never slower than minimumSpeed. It halts once the ball has stopped more than that
 * distance past it. Eagle mode overrides all of this and drives both eagle and ball at a speed
 * that grows every physics step.
 */
using UnityEngine;

/// <summary>
/// manages human movement
/// </summary>
public class HumanMovement : MonoBehaviour
{
    public float minimumSpeed = 10f;
    /// <summary>
    /// This specifies the position where the human should stop moving
    /// </summary>
    public float distanceToStartRunning = 30f;
    /// <summary>
    /// random value for the speed that will be generated
    /// </summary>
    private float randomSpeed = 20f;
    public float minRandomSpeed;
    public float maxRandomSpeed;
    private float prevBallSpeed;
    public float minimumEagleSpeed;
    public UpgradeData upgrade = default;
    private BallManager ball;
    private Rigidbody2D rigid;
    private bool running;
    private bool eagleRunning = default;
    

    private void Start()
    {
        ball = Singleton<BallManager>.Instance;
        rigid = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // Positive while the critter is ahead of the ball, negative once the ball has passed it.
        float distanceBetweenTheBall = transform.position.x - ball.transform.position.x;

        // if it is running with the eagle, the speed of the ball will be also affected by that power
        if (eagleRunning)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so eagleSpeed 10 with a 0.02
            // step adds 0.2 per step.
            prevBallSpeed += upgrade.eagleSpeed * Time.deltaTime;
            Vector2 newSpeed = new Vector2(prevBallSpeed, rigid.velocity.y);
            rigid.velocity = newSpeed;
            ball.rigid.velocity = newSpeed;

            return;
        }

        if (!running)
        {
            // checks if the ball is running and also initializes the distnace of this and the distance of the ball
            if (ball.launch && distanceBetweenTheBall < distanceToStartRunning)
            {
                StartRunning();
            }
        }
        else if (running) // and now we run with him
        {
                // when the ball stops, this will stop too
                if (ball.rigid.velocity.x <= 0f && distanceBetweenTheBall < -distanceToStartRunning)
                {
                    rigid.velocity = new Vector2(0, 0);
                    return;
                }

                // calculates the velocity of the ball and smootly run with it
                rigid.velocity = new Vector2(Mathf.Clamp(ball.rigid.velocity.x + randomSpeed, minimumSpeed, ball.rigid.velocity.x + randomSpeed), rigid.velocity.y);
        }
    }

    /// <summary>
    /// start running with the ball
    /// </summary>
    private void StartRunning()
    {
        // A body frozen on both axes is freed only along x, keeping its height; any other setup is
        // freed on both axes, and rotation stays frozen either way.
        if (rigid.constraints == (RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation))
        {
            rigid.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        }
        else
        {
            rigid.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        // Drawn once per run: with ball speed 30 and a roll of 5 the critter moves at 35, while
        // ball speed 2 gives 7, which is raised to minimumSpeed.
        randomSpeed = Random.Range(minRandomSpeed, maxRandomSpeed);
        running = true;
    }

    /// <summary>
    /// used for the eagle critter
    /// </summary>
    public void EagleRunning()
    {
        // The clamp acts as a floor: a ball at 4 with minimumEagleSpeed 15 starts the eagle run at
        // 15.
        prevBallSpeed = Mathf.Clamp(ball.rigid.velocity.x, minimumEagleSpeed, ball.rigid.velocity.x);
        eagleRunning = true;
    }
}
