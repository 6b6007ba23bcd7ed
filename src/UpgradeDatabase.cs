/*
 * Defines the upgrade tables: each UpgradeList entry is one tier with the value it grants and its
 * coin cost. Each list in UpgradeDatabase holds the tiers for one UpgradeData stat in purchase
 * order. UpgradeData uses its level counters as indices into these lists, so a list's count is
 * that stat's maximum level. eagleFlightUpgrades and armorPiercingThresholdUpgrades have no level
 * of their own; they are read at the eagle and armor-piercing levels, and their costs are never
 * charged.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[System.Serializable]
public class UpgradeList
{
    /// <summary>
    /// The absolute stat value at this tier; UpgradeData assigns it rather than adding it.
    /// </summary>
    public float valuePerLevel;
    /// <summary>
    /// Deducted from CurrencyManager.coin on purchase; the tier is bought only when this is at most
    /// the current coins.
    /// </summary>
    public float cost;
}

public class UpgradeDatabase : Singleton<UpgradeDatabase>
{
    public float ballSizeScaleMultPerLevel;

    /// <summary>
    /// ShowIndexLabels shows each row's index, which equals the level value at which UpgradeData
    /// buys that tier.
    /// </summary>
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> powerUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> critterUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> soldierKbUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> jumpPowerUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> extortionUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> goldMinerUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> eagleSpeedUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> eagleFlightUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> bombCarrierUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> armorPiercingUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> armorPiercingThresholdUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> ballSizeUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> maximumSpeedUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> jumpChargesUpgrades;
    [TableList(ShowPaging = true, ShowIndexLabels = true, DrawScrollView = true)]
    public List<UpgradeList> slopeHillUpgrades;
}
