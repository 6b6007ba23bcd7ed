/*
 * Stores the player's upgrade values and the level reached for each stat. Reset zeroes every level
 * and reloads base values from BallData and ObjectDatabase. Each Set method reads the
 * UpgradeDatabase tier whose index equals the current level and pays its cost through
 * coinIsEnough. On success it overwrites the stat with that tier's value, without adding to it,
 * and advances the level. Once the level equals the list count, further calls do nothing. A failed
 * purchase leaves the value, the level and the coins unchanged.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Scriptable Object/Upgrade Data")]
public class UpgradeData : ScriptableObject
{
    /// <summary>
    /// Reset loads this from BallData.initialSpeed; each power purchase replaces it with the tier
    /// value.
    /// </summary>
    public float power;
    public float critterBuildingKnockbackResistence;
    public float soldierKnockbackResistence;
    public float maximumSpeed;
    public float slopeHillSpeed;
    public float jumpPower;
    public float extortion;
    public float goldMiner;
    public float eagleFlight;
    public float eagleSpeed;
    public float bombCarrier;
    public float armorPiercingKnockback;
    public float armorPiercingThreshold;
    public float ballSize;
    public int jumpCharges;

    /// <summary>
    /// Each level counts the tiers bought for its stat and is also the index of the next tier in
    /// the matching UpgradeDatabase list.
    /// </summary>
    [Header("Upgrade Levels")]
    public int powerLevel;
    public int critterKBLevel;
    public int soldierKbLevel;
    public int jumpPowerLevel;
    public int extortionLevel;
    public int goldminerLevel;
    public int eagleLevel;
    public int bombCarrierLevel;
    public int armorPiercingLevel;
    public int ballSizeLevel;
    public int jumpChargesLevel;
    public int maximumSpeedLevel;
    public int slopeHillLevel;

    /// <summary>
    /// Checks and spends in one step: if cost is at most the current coins, it deducts the cost and
    /// returns true. Otherwise it returns false and leaves coins untouched. Example: 100 coins and
    /// cost 60 leave 40 and return true; cost 120 returns false and keeps 100.
    /// </summary>
    bool coinIsEnough(UpgradeList upgrade)
    {
        if (upgrade.cost <= Singleton<CurrencyManager>.Instance.coin)
        {
            Singleton<CurrencyManager>.Instance.coin -= upgrade.cost;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unity's editor also calls a method named Reset when the asset is created or reset from the
    /// inspector menu, so this can run outside play mode.
    /// </summary>
    public void Reset()
    {
        // All thirteen levels go to 0, so every Set method starts again from tier 0.
        slopeHillLevel = powerLevel = critterKBLevel = soldierKbLevel = jumpPowerLevel = extortionLevel = goldminerLevel = eagleLevel = bombCarrierLevel = armorPiercingLevel = ballSizeLevel = jumpChargesLevel = maximumSpeedLevel = 0;

        // power takes its base from BallData.initialSpeed.
        power = Singleton<BallData>.Instance.initialSpeed;
        maximumSpeed = Singleton<BallData>.Instance.initialMaximumSpeed;

        jumpPower = Singleton<BallData>.Instance.initialJumpPower;
        jumpCharges = Singleton<BallData>.Instance.initialJumpCharges;

        // Eagle and bomb-carrier bases come from ObjectDatabase rather than BallData.
        eagleSpeed = Singleton<ObjectDatabase>.Instance.initialEagleAcceleration;
        eagleFlight = Singleton<ObjectDatabase>.Instance.eagleFlightTime;

        bombCarrier = Singleton<ObjectDatabase>.Instance.boostPower;

        ballSize = Singleton<BallData>.Instance.initialBallSize;

        slopeHillSpeed = Singleton<BallData>.Instance.initialSlopeDecelerationSpeed;

        // These six have no base value and stay at 0 until their first purchase.
        goldMiner = armorPiercingKnockback = armorPiercingThreshold = extortion = critterBuildingKnockbackResistence = soldierKnockbackResistence = 0f;
    }

    public void SetPower()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        // Once powerLevel equals the list count, every tier is bought and the call does nothing;
        // this guard keeps the index inside the list.
        if (powerLevel < upgrades.powerUpgrades.Count)
        {
            if (coinIsEnough(upgrades.powerUpgrades[powerLevel]))
            {
                // Example: with powerUpgrades holding {20, cost 50} then {35, cost 90}, level 0
                // and 100 coins, the call sets power to 20, coins to 50 and powerLevel to 1. A
                // second call then fails because 90 exceeds 50.
                power = upgrades.powerUpgrades[powerLevel].valuePerLevel;
                powerLevel++;
            }
        }
    }

    public void SetCrittrerBuildingKBResistence()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (critterKBLevel < upgrades.critterUpgrades.Count)
        {
            if (coinIsEnough(upgrades.critterUpgrades[critterKBLevel]))
            {
                critterBuildingKnockbackResistence = upgrades.critterUpgrades[critterKBLevel].valuePerLevel;
                critterKBLevel++;
            }
        }
    }

    public void SetSoldierKBResistence()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (soldierKbLevel < upgrades.soldierKbUpgrades.Count)
        {
            if (coinIsEnough(upgrades.soldierKbUpgrades[soldierKbLevel]))
            {
                soldierKnockbackResistence = upgrades.soldierKbUpgrades[soldierKbLevel].valuePerLevel;
                soldierKbLevel++;
            }
        }
    }

    public void SetMaximumSpeed()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (maximumSpeedLevel < upgrades.maximumSpeedUpgrades.Count)
        {
            if (coinIsEnough(upgrades.maximumSpeedUpgrades[maximumSpeedLevel]))
            {
                maximumSpeed = upgrades.maximumSpeedUpgrades[maximumSpeedLevel].valuePerLevel;
                maximumSpeedLevel++;
            }
        }
    }

    public void SetJumpCharges()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (jumpChargesLevel < upgrades.jumpChargesUpgrades.Count)
        {
            if (coinIsEnough(upgrades.jumpChargesUpgrades[jumpChargesLevel]))
            {
                // valuePerLevel is a float, and the cast truncates toward zero, so 3.9 becomes 3
                // charges.
                jumpCharges = (int)upgrades.jumpChargesUpgrades[jumpChargesLevel].valuePerLevel;
                jumpChargesLevel++;
            }
        }
    }

    public void SetJumpPower()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (jumpPowerLevel < upgrades.jumpPowerUpgrades.Count)
        {
            if (coinIsEnough(upgrades.jumpPowerUpgrades[jumpPowerLevel]))
            {
                jumpPower = upgrades.jumpPowerUpgrades[jumpPowerLevel].valuePerLevel;
                jumpPowerLevel++;
            }
        }
    }

    public void SetExtortion()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (extortionLevel < upgrades.extortionUpgrades.Count)
        {
            if (coinIsEnough(upgrades.extortionUpgrades[extortionLevel]))
            {
                extortion = upgrades.extortionUpgrades[extortionLevel].valuePerLevel;
                extortionLevel++;
            }
        }
    }

    public void SetGoldMiner()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (goldminerLevel < upgrades.goldMinerUpgrades.Count)
        {
            if (coinIsEnough(upgrades.goldMinerUpgrades[goldminerLevel]))
            {
                goldMiner = upgrades.goldMinerUpgrades[goldminerLevel].valuePerLevel;
                goldminerLevel++;
            }
        }
    }
    public void SetEagle()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        // The bound and the cost come from eagleSpeedUpgrades only; eagleFlightUpgrades is read at
        // the same index, so it needs at least as many entries.
        if (eagleLevel < upgrades.eagleSpeedUpgrades.Count)
        {
            if (coinIsEnough(upgrades.eagleSpeedUpgrades[eagleLevel]))
            {
                eagleFlight = upgrades.eagleFlightUpgrades[eagleLevel].valuePerLevel;
                eagleSpeed = upgrades.eagleSpeedUpgrades[eagleLevel].valuePerLevel;
                eagleLevel++;
            }
        }
    }

    public void SetArmorPiercing()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (armorPiercingLevel < upgrades.armorPiercingUpgrades.Count)
        {
            // The bound and the cost come from armorPiercingUpgrades; the threshold list is read
            // at the same index and needs at least as many entries.
            if (coinIsEnough(upgrades.armorPiercingUpgrades[armorPiercingLevel]))
            {
                armorPiercingKnockback = upgrades.armorPiercingUpgrades[armorPiercingLevel].valuePerLevel;
                armorPiercingThreshold = upgrades.armorPiercingThresholdUpgrades[armorPiercingLevel].valuePerLevel;
                armorPiercingLevel++;
            }
        }
    }

    public void SetBombCarrier()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (bombCarrierLevel < upgrades.bombCarrierUpgrades.Count)
        {
            if (coinIsEnough(upgrades.bombCarrierUpgrades[bombCarrierLevel]))
            {
                bombCarrier = upgrades.bombCarrierUpgrades[bombCarrierLevel].valuePerLevel;
                bombCarrierLevel++;
            }
        }
    }

    public void SetBallSize()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (ballSizeLevel < upgrades.ballSizeUpgrades.Count)
        {
            if (coinIsEnough(upgrades.ballSizeUpgrades[ballSizeLevel]))
            {
                ballSize = upgrades.ballSizeUpgrades[ballSizeLevel].valuePerLevel;
                ballSizeLevel++;
            }
        }
    }

    public void SetSlopeHillSpeed()
    {
        var upgrades = Singleton<UpgradeDatabase>.Instance;
        if (slopeHillLevel < upgrades.slopeHillUpgrades.Count)
        {
            if (coinIsEnough(upgrades.slopeHillUpgrades[slopeHillLevel]))
            {
                // As in every Set method, the value is overwritten, so a tier lower than the
                // previous one lowers the stat.
                slopeHillSpeed = upgrades.slopeHillUpgrades[slopeHillLevel].valuePerLevel;
                slopeHillLevel++;
            }
        }
    }
}
