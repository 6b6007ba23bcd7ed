/*
 * Presents inventory, progress and language settings as Category-grouped properties and methods,
 * all reached through the single static Current instance. The inventory properties read and write
 * the Value of the matching Blackboard.Inventory entry directly and hold no copy of their own.
 * UnlockFeature acts on whichever GameFeature was last stored through the property, so that
 * property must be set first. The nested attribute classes only carry range, step, sort order and
 * display name metadata; nothing in this class reads them.
 */
using System;
using System.ComponentModel;
using Ixreria.BOD;
using I2.Loc;
using UniRx;
using UnityEngine;
using Attribute = System.Attribute;

public class SROptions
{
    private static readonly SROptions _current = new SROptions();
    public static SROptions Current => _current;

    /// <summary>
    /// Raised only through OnPropertyChanged; none of the setters here call it, so listeners hear
    /// only explicit calls.
    /// </summary>
    public event SROptionsPropertyChanged PropertyChanged;

    [Category("Inventory")]
    public float Coins
    {
        get => Blackboard.Inventory.coins.Value;
        set => Blackboard.Inventory.coins.Value = value;
    }

    [Category("Inventory")]
    public float Gems
    {
        get => Blackboard.Inventory.gems.Value;
        set => Blackboard.Inventory.gems.Value = value;
    }

    [Category("Inventory")]
    public int ExtraJump
    {
        // Each booster property casts its BoosterType to int to index boosters, so the enum's
        // order must line up with that collection.
        get => Blackboard.Inventory.boosters[(int) BoosterType.ExtraJump].Value;
        set => Blackboard.Inventory.boosters[(int) BoosterType.ExtraJump].Value = value;
    }

    [Category("Inventory")]
    public int Revive
    {
        get => Blackboard.Inventory.boosters[(int) BoosterType.Revive].Value;
        set => Blackboard.Inventory.boosters[(int) BoosterType.Revive].Value = value;
    }

    [Category("Inventory")]
    public int PerfectLaunch
    {
        get => Blackboard.Inventory.boosters[(int) BoosterType.PerfectLaunch].Value;
        set => Blackboard.Inventory.boosters[(int) BoosterType.PerfectLaunch].Value = value;
    }

    [Category("Inventory")]
    public void ResetAirdrop()
    {
        // Sets each last-use time exactly one cooldown before now; for example, a 4-hour cooldown
        // makes it 4 hours ago.
        Blackboard.LootboxGiver.lastAirdropOpenTime = DateTime.UtcNow.Add(-GlobalConstants.Lootbox.AirdropCooldown);
        Blackboard.LootboxGiver.lastLootboxCarrierCatchTime =
            DateTime.UtcNow.Add(-GlobalConstants.Lootbox.LootboxCarrierCooldown);
    }

    
    /// <summary>
    /// Holds the choice for UnlockFeature only; changing it unlocks nothing by itself.
    /// </summary>
    private GameFeature _gameFeature;

    [Category("Progress")]
    public GameFeature GameFeature
    {
        get => _gameFeature;
        set => _gameFeature = value;
    }
    
    [Category("Progress")]
    public void UnlockFeature()
    {
        Blackboard.Unlockables.UnlockFeature(_gameFeature);
    }

    [Category("Settings")]
    public Language Language
    {
        // Enum.Parse throws if the current language name matches no Language member.
        get => (Language) Enum.Parse(typeof(Language), LocalizationManager.CurrentLanguage);
        set
        {
            // A language that LocalizationManager does not know is ignored, and the current one
            // stays in place.
            if (LocalizationManager.HasLanguage(value.ToString()))
                LocalizationManager.CurrentLanguage = value.ToString();
        }
    }

    /// <summary>
    /// Raises PropertyChanged with the given name when there is a subscriber; otherwise nothing
    /// happens.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, propertyName);
    }

    /// <summary>
    /// An attribute that defines the range a value is allowed to be in and can be used to display a numeric UI editor
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }
    }

    /// <summary>
    /// An attribute that defines the amount to increment or decrement the value by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    /// <summary>
    /// An attribute that defines the sort priority of an option.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    /// <summary>
    /// Customizes the display name of an option.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }
}
