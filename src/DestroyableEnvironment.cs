/*
 * Gives walls, critters and aerial enemies their stats from the shared ObjectDatabase according to
 * their type, then settles each contact with the ball. Eagles and bomb carriers go through
 * enabledCarried, which lets only one aerial at a time hold the ball, chosen by priority; a
 * successful eagle then carries the ball and a bomb carrier boosts it. Every other type either
 * stops the ball or breaks. It stops the ball when the ball's x speed is below hp and the ball is
 * not invincible. Otherwise it takes knockback off the ball's speed, drops coins and is removed,
 * and walls also raise OnWallDestroyed with their points before crumbling.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// manages objects to be destroyed by the player
/// </summary>
public class DestroyableEnvironment : MonoBehaviour
{
    /// <summary>
    /// Initialize overwrites the inspector values of hp, knockbackPower and point whenever a config
    /// for the type is found.
    /// </summary>
    public float knockbackPower = 1;
    public float hp = default;
    public GameObject initialObjects = default;
    public GameObject crumbledObjects = default;
    public bool isBullet = default;
    public float point = 1;
    public UpgradeData upgrade = default;
    public ObstacleTypes type = default;
    /// <summary>
    /// Set on each contact from the upgrade data according to type and subtracted from
    /// knockbackPower; it stays zero for types the switch leaves out.
    /// </summary>
    private float knockbackResistance = default;
    private ShooterManager shooter = default;
    private CoinDrop coinDrop = default;
    /// <summary>
    /// Stays null when the database has no entry for the type; enabledCarried reads
    /// config.priority, so aerial types rely on having an entry.
    /// </summary>
    private ObjectType config;

    private void Start()
    {
        // Bullets remove themselves after five seconds, whether or not they hit anything.
        if (isBullet)
            StartCoroutine(DelayDestroyGameObject(5f));
        shooter = GetComponent<ShooterManager>();
        // Initialize writes into coinDrop, so a CoinDrop must sit on the same object whenever a
        // config is found.
        coinDrop = GetComponent<CoinDrop>();
        Initialize();
    }
    
    /// <summary>
    /// initialize objects based on configuration.
    /// </summary>
    private void Initialize()
    {
        var Database = Singleton<ObjectDatabase>.Instance;
        var humanMovement = GetComponent<HumanMovement>();

        switch (type)
        {
            case ObstacleTypes.EAGLE:
            case ObstacleTypes.BOMBCARRIER:
                // Array.Find returns the first entry whose type matches, or null when none does,
                // which leads to the error below.
                config = System.Array.Find(Database.aerials.ToArray(), data => data.type == type); // get configuration
                break;
            case ObstacleTypes.NORMAL:
            case ObstacleTypes.SOLDIER:
            case ObstacleTypes.GOLDMINER:
                config = System.Array.Find(Database.critters.ToArray(), data => data.type == type); // get configuration
                break;
            case ObstacleTypes.WALL_LEVEL_1:
            case ObstacleTypes.WALL_LEVEL_2:
            case ObstacleTypes.WALL_LEVEL_3:
            case ObstacleTypes.BIGWALL:
                config = System.Array.Find(Database.walls.ToArray(), data => data.type == type); // get configuration
                break;
            default:
                config = null;
                break;
        }

        // With no config, the inspector values stay in place and no movement settings are applied.
        if (config == null)
        {
            Debug.LogErrorFormat("The config is {0} not available", type.ToString());
            return;
        }

        hp = config.hp;
        knockbackPower = config.knockbackPower;
        point = config.point;
        coinDrop.coinDropAmount = config.coinDropAmount;
        coinDrop.dropCoin = config.dropCoin;

        // Only critters with a HumanMovement get the shared speed settings, and
        // distanceToStartRunning comes from this type's own config.
        if (humanMovement != null)
        {
            humanMovement.minimumSpeed = Database.minimumSpeed;
            humanMovement.maxRandomSpeed = Database.maximumRandomSpeed;
            humanMovement.minRandomSpeed = Database.minimumRandomSpeed;
            humanMovement.distanceToStartRunning = config.distanceToStartRunning;
            humanMovement.minimumEagleSpeed = Database.eagleMinimumSpeed;
        }
    }

    /// <summary>
    /// if the player contact a gameobject. Basically it helps you to avoid tons of issues regarding priority
    /// </summary>
    /// <returns>
    /// Returns a true or a false if the player is allowed to contact.
    /// </returns>
    public bool enabledCarried()
    {
        BallManager ball = Singleton<BallManager>.Instance;

        // thought for this whole thing is that aerial enemies has its own priority and prevents the player to contact a object with a lower priority while
        // still in the air.


        int priority = config.priority;

        // checks first if there is no aerial enemies preventing the player to hit anything next to it
        if((ball.isCarried && ball.aerialPriority < priority) || (!ball.isCarried))
        {
            // destroy it
            if (ball.currentAerial != null)
            {
                // The aerial being replaced is removed from the scene, so only the newest holder
                // stays alive.
                Destroy(ball.currentAerial.gameObject);
                ball.currentAerial = null;
            }

            // replace with this object
            ball.currentAerial = this;
            // Recording the priority makes the next aerial's check compare against this one.
            ball.aerialPriority = priority;
            
            return true;
        }
        return false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Rigidbody2D otherRigid = other.GetComponent<Rigidbody2D>();
            float ballVelocityX = otherRigid.velocity.x;
            float _hp = hp;

            switch (type)
            {
                case ObstacleTypes.EAGLE:
                    
                    if (enabledCarried())
                    {
                        GetComponent<EagleSkill>().CarryBall();
                        GetComponent<HumanMovement>().EagleRunning();
                        coinDrop.DropCoin();
                    }
                    
                    // Aerials return here, so they never run the hp test or the shared destruction
                    // below; a refused aerial stays a trigger and the ball passes through it.
                    return;

                case ObstacleTypes.BOMBCARRIER:

                    if (enabledCarried())
                    {
                        otherRigid.GetComponent<BallManager>().Boost();
                        coinDrop.DropCoin();
                        // The bomb carrier is destroyed at once, while the eagle stays alive to
                        // carry the ball and removes itself in EagleSkill.
                        DestroyObjects();
                    }
                    
                    return;

                case ObstacleTypes.SOLDIER:
                    knockbackResistance = upgrade.soldierKnockbackResistence;
                    break;

                case ObstacleTypes.NORMAL:
                case ObstacleTypes.GOLDMINER:
                    knockbackResistance = upgrade.critterBuildingKnockbackResistence;
                    break;

                case ObstacleTypes.WALL_LEVEL_1:
                case ObstacleTypes.WALL_LEVEL_2:
                case ObstacleTypes.WALL_LEVEL_3:
                    knockbackResistance = upgrade.critterBuildingKnockbackResistence;
                    break;

                case ObstacleTypes.BIGWALL:
                    knockbackResistance = upgrade.armorPiercingKnockback;
                    // Armour piercing lowers the hp that this contact tests by the threshold.
                    _hp -= upgrade.armorPiercingThreshold;
                    break;
            }

            // checks first of the power ng player is smaller than the hp ng nearby then mag sstop yung player sa pagtakbo
            // if hindi mamomovito mga naka aligned sa player na gameobjects
            if (ballVelocityX < _hp && !Singleton<BallManager>.Instance.isInvincible)
            {
                // trigger to false
                GetComponent<BoxCollider2D>().isTrigger = false;
                // A solid collider makes the ball physically collide with the object, and the
                // object survives because the coin drop and destruction below are skipped.
                return;
            }
            else
            {
                // compare sa velocity ng mga katabi, clamp sa velocity is important para prevent lods
                Vector2 newVelocity = otherRigid.velocity;
                // Example: ball x speed 30, knockbackPower 8 and resistance 3 give 25; when
                // resistance exceeds knockbackPower, the ball gains speed instead.
                float newPower = newVelocity.x + (-1 * (knockbackPower - knockbackResistance));
                // Using the value itself as the maximum turns the clamp into a floor at zero: -4
                // becomes 0 while 25 stays 25, so knockback never sends the ball backwards.
                newVelocity.x = Mathf.Clamp(newPower, 0, newPower);
                if (!Singleton<BallManager>.Instance.isInvincible)
                    otherRigid.velocity = newVelocity;
            }

            // An invincible ball keeps its speed but still breaks the object.
            coinDrop.DropCoin();
            DestroyObjects();
        }
        else if (other.CompareTag("Destroyer"))
        {
            // Anything tagged Destroyer breaks the object outright, with no hp or speed test.
            coinDrop.DropCoin();
            DestroyObjects();
        }
    }

    /// <summary>
    /// manages destruction of the object
    /// </summary>
    private void DestroyObjects()
    {
        // Only objects tagged Wall raise points, which LimitManager turns into jump charge;
        // objects with any other tag vanish at once.
        if (this.tag == "Wall")
        {
            GlobalEvent.OnWallDestroyed(point);
            // Swapping to the crumbled children and waiting a second gives the pieces time to fly
            // apart before the whole object is removed.
            initialObjects.SetActive(false);
            crumbledObjects.SetActive(true);

            StartCoroutine(DelayDestroyGameObject(1f));

            // stops the bullets
            if (shooter != null)
                shooter.stopShooting();
        }
        else // destroy it
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// custom destroy method using coroutines.
    /// </summary>
    /// <param name="second"> set the time to delay before destroying the game object </param>
    /// <returns></returns>
    private IEnumerator DelayDestroyGameObject(float second)
    {
        yield return new WaitForSeconds(second);
        Destroy(gameObject);
    }
}
