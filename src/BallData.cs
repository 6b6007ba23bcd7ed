/*
 * Holds the ball's starting inspector values for speed, launching, bouncing, deceleration, jumping
 * and the slam velocity threshold, reached through the Singleton base. UpgradeData.Reset copies
 * initialMaximumSpeed, initialJumpPower, initialJumpCharges, initialBallSize and
 * initialSlopeDecelerationSpeed into its upgradeable fields, so they are the level-zero values.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class BallData : Singleton<BallData>
{
    /// <summary>
    /// UpgradeData.Reset copies initialSpeed into its power field, not a speed field, so this also
    /// acts as the level-zero power.
    /// </summary>
    [Title("Speed Properties")]
    public float initialSpeed;
    public float initialMaximumSpeed;
    public float initialSlopeDecelerationSpeed;

    [Title("Launching Properties")]
    [SuffixLabel("If ticked, it will always use maximum multiplier")]
    public bool launchTest;
    public float minimumLaunchingMult;
    public float maximumLaunchingMult;
    public float sweetSpotMult;

    [Title("Bouncing Properties")]
    public float minRandomBouncing;
    public float maxRandomBouncing;
    [SuffixLabel("When velocity reached, the ball will stop bouncing")]
    public float minimumBouncingThreshold;

    [Title("Deacceleration Properties")]
    [SuffixLabel("The bigger the value, player will slow down faster")]
    public float initialBallSize = 10f;
    [SuffixLabel("When player velocity is below the slow down rate\nthis value will be used as the multiplier instead")]
    public float deaccelerateMinAmount = 1f;
    public float coefficient = 0.5f;

    [Title("Jump Properties")]
    public float initialJumpPower = 50;
    public int initialJumpCharges = 3;
    public int pointsToRecharge = 10;

    [Title("Meteoric Slam Properties")]
    public float fallingVelocityThreshold = -50f;
}
