/*
 * Holds the ball's physics and state for one run. The ball hangs with gravity off until Launching
 * raises OnLaunch; a second later it turns the arrow's angle and the chosen power into a velocity.
 * From then on, FixedUpdate handles invincibility while falling, rolling spin, a speed cap, drag,
 * and a stop timer that raises OnEnd after timeLimitBeforeRestart seconds standing still. Floor
 * contacts clear jump and carry state, hop the ball and end an invincible fall with a brief meteor
 * slam.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// manages the ball state
/// </summary>
public class BallManager : Singleton<BallManager>
{
    /// <summary>
    /// time then after it will trigger the <seealso cref="GlobalEvent.OnEnd"/>
    /// </summary>
    public float timeLimitBeforeRestart = 5f;
    /// <summary>
    /// Reset to the full limit on every step with forward motion and counted down on steps without
    /// it.
    /// </summary>
    private float currentTimeLimit = default;
    public float deaccelerateMinAmount = 1f;
    public bool isCarried = default;
    public BallStates ballState = default;
    public LaunchingState launchState = default;
    public TrailRenderer boostTrail = default;
    public Text speedoText = default;
    public UpgradeData upgrade = default;
    public LimitManager limitMgr = default;
    public Rigidbody2D rigid = default;
    public bool launch = false;
    /// <summary>
    /// Together with currentAerial, it records which aerial holds the ball;
    /// DestroyableEnvironment.enabledCarried reads and replaces both.
    /// </summary>
    [HideInInspector]public int aerialPriority = default; // this is to assign priority to objects

    private float second = 1f;
    private float boostLaunchHeight = 2f;

    // upgrade specific
    private GameObject currentTrail = default;
    private Coroutine trailCoroutine = default;
    
    // launch data
    private float minimumLaunchMult = default;
    private float maximumLaunchMult = default;
    private float sweetSpotMult = default;

    // bouncing
    private float minimumBouncing = default;
    private float maximumBouncing = default;
    private bool isJumping = default;

    private Coroutine respawnCoroutine = default;
    
    /// <summary>
    /// used to stop bouncing the ball, used for bearly hitting the ground especially in the incline 
    /// </summary>
    private bool stopHopping;

    public bool isInvincible; // special ability for the boosting part
    /// <summary>
    /// used for maintaining the falling velocity of the ball so it will flow smoothly
    /// </summary>
    public float fallingVelocityThreshold;

    public GameObject destroyArea = default;
    public SpriteRenderer sprite;
    public DestroyableEnvironment currentAerial;

    /// <summary>
    /// used to scale the drag of the ball based on its velocity
    /// </summary>
    public float coefficient = default;
    public bool isSlope = false;
    public float hopThreshold;

    private void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        // Gravity stays off until the launch, so the ball waits in place.
        rigid.gravityScale = 0;
        sprite = GetComponent<SpriteRenderer>();
        Initialize();
    }

    // initializing database is preffered kasi wala na tayong need na hawakan sa machine
    private void Initialize()
    {
        BallData database = Singleton<BallData>.Instance;
        
        fallingVelocityThreshold = database.fallingVelocityThreshold;
        sweetSpotMult = database.sweetSpotMult;
        coefficient = database.coefficient;
        boostLaunchHeight = Singleton<ObjectDatabase>.Instance.boostHeight;
        minimumBouncing = database.minRandomBouncing;
        maximumBouncing = database.maxRandomBouncing;
        minimumLaunchMult = database.minimumLaunchingMult;
        maximumLaunchMult = database.maximumLaunchingMult;
        deaccelerateMinAmount = database.deaccelerateMinAmount;
        hopThreshold = database.minimumBouncingThreshold;
    }

    /// <summary>
    /// ball is launched!
    /// </summary>
    public void Launching()
    {
        // Subscribers stop the arrow, start the camera and swap the launch buttons before the
        // delayed launch below.
        GlobalEvent.OnLaunch();
        StartCoroutine(LaunchingCoroutine());
    }

    /// <summary>
    /// Launching the ball
    /// </summary>
    /// <returns></returns>
    private IEnumerator LaunchingCoroutine()
    {
        // direction ng ball (decides angle, range, and power)
        Transform direction = launchState.arrowState;
        
        // The direction is the cosine and sine of the arrow's z angle, so 30 degrees gives (0.866,
        // 0.5) before scaling.
        yield return new WaitForSeconds(this.second);

        // mga actual vector2 na mag hohold na ng direction base sa rotation ng arrow
        Vector2 direct = new Vector2(Mathf.Cos((direction.rotation.eulerAngles.z) * Mathf.Deg2Rad), Mathf.Sin((direction.rotation.eulerAngles.z) * Mathf.Deg2Rad)); // ito yung direction

        // time for mathssssss
        // we have a percentage of power, 99999% is the maxlaunching and 0% is the minimum launch. And lastly we should divide the maximum - minimum to 100 for ours to be able to convert it to an actual percentage and multiply it again to the current mult(powerMult)
        float mult = (maximumLaunchMult - minimumLaunchMult) / 9.04f * (launchState.powerMult * 10f) + minimumLaunchMult;
        
        // Example: minimumLaunchMult 1, maximumLaunchMult 10.04 and powerMult 0.5 give 9.04 / 9.04
        // × 5 + 1 = 6; any powerMult above 0.904 pushes mult past the maximum, so the sweet spot
        // multiplier is used.
        if (mult > maximumLaunchMult) // failsafe requested by the ole boss
        {
            mult = sweetSpotMult; // sweet spot of course
        }

        // mixed of the power percentage and the actual launch in our database
        float finalMult = ballState.power * (Singleton<BallData>.Instance.launchTest ? maximumLaunchMult : mult);
        // When launchTest is set in BallData, the maximum multiplier replaces the player's power.
        rigid.gravityScale = 1;

        // launch tiii
        rigid.velocity = direct.normalized * finalMult;

        // trigger that shit
        launch = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Respawn"))
        {
            // Disabling the spawn trigger makes it report only on the first pass.
            ballState.IsPassingSpawnArea(true);
            other.gameObject.SetActive(false);
        }
    }


    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Slope"))
        {
            isSlope = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Slope"))
        {
            isSlope = false;
        }
    }

    /// <summary>
    /// Detects the collision of the ball and the ground
    /// </summary>
    /// <param name="other"></param>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.CompareTag("Floor"))
        {
            // Every floor contact ends a jump, hops the ball and releases any carry; after an
            // invincible fall, it also hides the trail and starts the meteor slam.
            if (isJumping)
            {
                isJumping = false;
            }
            
            Hop();

            if (isCarried)
            {
                isCarried = false;
            }

            if (isInvincible)
            {
                boostTrail.gameObject.SetActive(false);
                ActivateMeteorSlam();
            }
        }
    }

    /// <summary>
    /// all physics here
    /// </summary>
    private void FixedUpdate()
    {
        if (launch)
        {
            if (isCarried)
            {
                // A carried ball is never invincible, so an aerial holding it does not set off the
                // falling state below.
                isInvincible = false;
            }
            
            // falling, when hitting the ground
            if (rigid.velocity.y < fallingVelocityThreshold && !isInvincible)
            {
                // A y speed below fallingVelocityThreshold turns on invincibility and a fresh
                // trail; DestroyableEnvironment then lets the ball break objects without losing
                // speed.
                isInvincible = true;
                boostTrail.gameObject.SetActive(true);
                boostTrail.Clear();
            }
            
            if(rigid.velocity.x < hopThreshold)
            {
                // Nothing clears stopHopping, so every later floor contact keeps the current y
                // speed instead of hopping.
                stopHopping = true;
            }

            // if stopped (used for endgame)
            if (rigid.velocity.x <= 0f)
            {
                // Zeroing backward drift means a negative result from SlowDown lasts only until
                // the next step.
                currentTimeLimit -= Time.deltaTime;
                rigid.velocity = new Vector2(0, rigid.velocity.y);
            }
            // le rotation
            else if (rigid.velocity.x > 0f)
            {
                currentTimeLimit = timeLimitBeforeRestart;

                if (isCarried)
                {
                    rigid.angularVelocity = 0f;
                }
                else
                {
                    // Spin follows speed: x speed 10 gives about -114.6 degrees per second,
                    // clockwise, so the ball rolls to the right.
                    rigid.angularVelocity = -((rigid.velocity.x / 5) * Mathf.Rad2Deg);
                }
            }

            // mo restart nalang
            if (currentTimeLimit <= 0)
            {
                // Raised on every step while the timer is spent; GameStatusManager replaces the
                // scene in response.
                GlobalEvent.OnEnd();
            }

            // get speed of the ball
            if (rigid.velocity.x >= 0f)
            {
                // F0 rounds to a whole number, so 12.6 shows as 13.
                speedoText.text = rigid.velocity.x.ToString("F0");
            }

            // kapag sobrang bilis ng ball
            if (rigid.velocity.x > ballState.maximumSpeed)
            {
                Vector2 newVelocity = rigid.velocity;
                // Example with maximumSpeed 50, coefficient 0.5 and a 0.02 step: speed 60 gives
                // power 10, and (60 − 5) × 0.02 = 1.1, which the floor raises to 49. The return
                // skips drag for that step.
                float calculatedPower = Mathf.Clamp(newVelocity.x - ballState.maximumSpeed, 1, newVelocity.x - ballState.maximumSpeed);
                float velocity = (newVelocity.x - (calculatedPower * coefficient)) * Time.deltaTime;
                newVelocity.x = Mathf.Clamp(velocity, ballState.maximumSpeed - 1, velocity);
                rigid.velocity = newVelocity;
                
                return;
            }

            if (isSlope)
            {
                SlopeSlowDown();
            }
            else
            {
                SlowDown();
            }
        }
    }

    private void ActivateMeteorSlam()
    {
        // destroyArea stays active for 0.2 seconds, and invincibility ends when it is hidden.
        destroyArea.SetActive(true);
        StartCoroutine(delayMeteorSlamDeactivation());
    }


    private IEnumerator delayMeteorSlamDeactivation()
    {
        yield return new WaitForSeconds(.2f);
        destroyArea.SetActive(false);
        isInvincible = false;
    }

    /// <summary>
    /// manages drag
    /// </summary>
    private void SlowDown()
    {
        // dont deaccelerate when jumping
        if (!isJumping)
        {
            // decelerate
            Vector2 newVelocity = rigid.velocity;
            // When speed is below one step's drag, the fixed deaccelerateMinAmount is used
            // instead: speed 0.05 minus 1 gives -0.95, which the next step zeroes.
            float calculatedPower = upgrade.ballSize * Time.deltaTime;
            if (newVelocity.x < calculatedPower)
            {
                calculatedPower = deaccelerateMinAmount;
            }
            newVelocity.x = newVelocity.x + (-1f * (calculatedPower));
            rigid.velocity = newVelocity;
        }
    }
    
    private void SlopeSlowDown()
    {
        Vector2 newVelocity = rigid.velocity;
        newVelocity.x = newVelocity.x + (-1f * (upgrade.slopeHillSpeed * Time.deltaTime));
        rigid.velocity = newVelocity;
    }

    /// <summary>
    /// used for the boost upgrade
    /// </summary>
    public void Boost()
    {
        // Stopping the old timer keeps an earlier boost from hiding the new trail before a full
        // second has passed.
        if (trailCoroutine != null)
        {
            StopCoroutine(trailCoroutine);
        }
        
        if (isCarried)
        {
            isCarried = false;
        }

        isInvincible = false;
        // Adds to the current velocity rather than replacing it: upgrade.bombCarrier forward and
        // boostLaunchHeight upward.
        rigid.velocity += new Vector2(1f * upgrade.bombCarrier, boostLaunchHeight);
        boostTrail.gameObject.SetActive(true);
        trailCoroutine = StartCoroutine(DeactivateBoost());
    }

    /// <summary>
    /// used for the jumping function
    /// </summary>
    public void Jump()
    {
        // A jump needs a spare charge and is refused while one is active; isJumping clears on the
        // next floor contact, and until then SlowDown applies no drag.
        if (!isJumping && limitMgr.limit > 0)
        {
            isJumping = true;
            rigid.velocity = new Vector2(rigid.velocity.x, upgrade.jumpPower);
            limitMgr.UseLimit();
        }
    }

    /// <summary>
    /// used for the bouncing/hopping
    /// </summary>
    public void Hop()
    {
        if (!stopHopping)
        {
            // Each hop draws a fresh y speed between minimumBouncing and maximumBouncing.
            rigid.velocity = new Vector2(rigid.velocity.x, Random.Range(minimumBouncing, maximumBouncing));
        }
    }

    IEnumerator DeactivateBoost() // for bomb carrier upgrade
    {
        yield return new WaitForSeconds(1.0f);
        boostTrail.gameObject.SetActive(false);
    }
}
