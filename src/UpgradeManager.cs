/*
 * Forwards upgrade button presses to an UpgradeData asset, copies its values onto the ball when
 * SetValue is called, and shows each upgrade's level and next cost every frame. Start caches the
 * UpgradeDatabase singleton, which Update and SetValue read, and resets the upgrade data. Each
 * level is an index into that upgrade's list in the database. A level below the list length shows
 * the level number and that entry's cost; a level at or past the end shows MAX for both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Holds each upgrade's current level and value; the Set methods it exposes change the levels,
    /// and this component only calls them.
    /// </summary>
    public UpgradeData upgrade;
    public BallStates ballStates;
    UpgradeDatabase database;
    /// <summary>
    /// The sprite whose size was last recorded as the base, compared by reference in SetValue.
    /// </summary>
    SpriteRenderer sizedSprite;
    /// <summary>
    /// Size of sizedSprite as recorded the first time SetValue saw it, before any ball-size bonus
    /// was added.
    /// </summary>
    Vector2 baseBallSize;
    [Header("Texts")]
    public Text powerText, critterBuildingKBText, maximumSpeedText, soldierKBText, jumpChargesText, jumpPowerText, extortionText,
    goldMinerText, eagleText, bombCarrierText, armorPiercingText, ballSizeText, slopeHillText;

    [Header("Cost Texts")]
    public Text powerCostText, critterBuildingKbCostText, maximumSpeedCostText, soldierKbCostText, jumpChargesCostText, jumpPowerCostText, extortionCostText,
    goldMinerCostText, eagleCostText, bombCarrierCostText, armorPiercingCostText, ballSizeCostText, slopeHillCostText;

    // Start is called before the first frame update
    void Start()
    {
        database = Singleton<UpgradeDatabase>.Instance;
        upgrade.Reset();
    }

    public void UpgradePower() {
        upgrade.SetPower();
    }

    public void UpgradeCritterBuildingResist() {
        upgrade.SetCrittrerBuildingKBResistence();
    }

    public void UpgradeSoldierResist() {
        upgrade.SetSoldierKBResistence();
    }

    public void UpgradeMaximumSpeed()
    {
        upgrade.SetMaximumSpeed();
    }

    public void UpgradeJumpCharges() {
        upgrade.SetJumpCharges();
    }

    public void UpgradeJumpPower() {
        upgrade.SetJumpPower();
    }

    public void UpgradeExtortion() {
        upgrade.SetExtortion();
    }

    public void UpgradeGoldMiner() {
        upgrade.SetGoldMiner();
    }

    public void UpgradeEagle() {
        upgrade.SetEagle();
    }

    public void UpgradeBombCarrier() {
        upgrade.SetBombCarrier();
    }

    public void UpgradeArmorPiercing() {
        upgrade.SetArmorPiercing();
    }

    public void UpgradeBallSize() {
        upgrade.SetBallSize();
    }

    public void UpgradeSlopeHill() {
        upgrade.SetSlopeHillSpeed();
    }

    /// <summary>
    /// Copies speed and power onto the ball states and grows the ball sprite by a flat amount per
    /// size level.
    /// </summary>
    public void SetValue() {
        ballStates.maximumSpeed = upgrade.maximumSpeed;
        ballStates.power = upgrade.power;
        // Example: at level 3 with 0.2 per level, 0.6 is added to both the width and the height of
        // the base size, so a 1 by 1 sprite becomes 1.6 by 1.6.
        var ballSizeMult = upgrade.ballSizeLevel * database.ballSizeScaleMultPerLevel;
        var ballSprite = Singleton<BallManager>.Instance.sprite;
        // The size is added to the ball's size before its first upgrade, so it matches the level.
        if (ballSprite != sizedSprite) { sizedSprite = ballSprite; baseBallSize = ballSprite.size; }
        // The bonus is added to the recorded base, not the current size, so calling SetValue again
        // at the same level leaves the size unchanged.
        ballSprite.size = new Vector2(ballSizeMult + baseBallSize.x, ballSizeMult + baseBallSize.y);
    }

    private void Update()
    {
        //level
        soldierKBText.text = GetLevel(upgrade.soldierKbLevel, database.soldierKbUpgrades);
        // Texts are rewritten from the data every frame, so they follow level changes without an
        // explicit refresh.
        powerText.text = GetLevel(upgrade.powerLevel, database.powerUpgrades);
        critterBuildingKBText.text = GetLevel(upgrade.critterKBLevel, database.critterUpgrades);
        maximumSpeedText.text = GetLevel(upgrade.maximumSpeedLevel, database.maximumSpeedUpgrades);
        jumpChargesText.text = GetLevel(upgrade.jumpChargesLevel, database.jumpChargesUpgrades);
        jumpPowerText.text = GetLevel(upgrade.jumpPowerLevel, database.jumpPowerUpgrades);
        extortionText.text = GetLevel(upgrade.extortionLevel, database.extortionUpgrades);
        goldMinerText.text = GetLevel(upgrade.goldminerLevel, database.goldMinerUpgrades);
        eagleText.text = GetLevel(upgrade.eagleLevel, database.eagleSpeedUpgrades);
        bombCarrierText.text = GetLevel(upgrade.bombCarrierLevel, database.bombCarrierUpgrades);
        armorPiercingText.text = GetLevel(upgrade.armorPiercingLevel, database.armorPiercingUpgrades);
        ballSizeText.text = GetLevel(upgrade.ballSizeLevel, database.ballSizeUpgrades);
        slopeHillText.text = GetLevel(upgrade.slopeHillLevel, database.slopeHillUpgrades);

        //cost
        powerCostText.text = GetCost(upgrade.powerLevel, database.powerUpgrades);
        critterBuildingKbCostText.text = GetCost(upgrade.critterKBLevel, database.critterUpgrades);
        maximumSpeedCostText.text = GetCost(upgrade.maximumSpeedLevel, database.maximumSpeedUpgrades);
        soldierKbCostText.text = GetCost(upgrade.soldierKbLevel, database.soldierKbUpgrades);
        jumpChargesCostText.text = GetCost(upgrade.jumpChargesLevel, database.jumpChargesUpgrades);
        jumpPowerCostText.text = GetCost(upgrade.jumpPowerLevel, database.jumpPowerUpgrades);
        extortionCostText.text = GetCost(upgrade.extortionLevel, database.extortionUpgrades);
        goldMinerCostText.text = GetCost(upgrade.goldminerLevel, database.goldMinerUpgrades);
        eagleCostText.text = GetCost(upgrade.eagleLevel, database.eagleSpeedUpgrades);
        bombCarrierCostText.text = GetCost(upgrade.bombCarrierLevel, database.bombCarrierUpgrades);
        armorPiercingCostText.text = GetCost(upgrade.armorPiercingLevel, database.armorPiercingUpgrades);
        ballSizeCostText.text = GetCost(upgrade.ballSizeLevel, database.ballSizeUpgrades);
        slopeHillCostText.text = GetCost(upgrade.slopeHillLevel, database.slopeHillUpgrades);
    }

    /// <summary>
    /// At level 0 with three entries, entry 0's cost is shown; at level 3 there is no further
    /// entry, so MAX is shown.
    /// </summary>
    string GetCost(int index, List<UpgradeList> upgrades)
    {
        if(index < upgrades.Count) return upgrades[index].cost.ToString();
        return "MAX";
    }
     /// <summary>
     /// Shows the raw level index, so one below the list length is the last level that still shows
     /// a number.
     /// </summary>
     string GetLevel(int index, List<UpgradeList> upgrades)
    {
        if(index < upgrades.Count) return index.ToString();
        return "MAX";
    }
}
