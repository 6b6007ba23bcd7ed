/*
 * Loads every configuration table once into ID-keyed dictionaries and serves them through static
 * lookups. Initialize must run before any lookup. It first fills the tables read from JSON text,
 * then the two read from list assets, and last builds aggregate tables that combine entries from
 * the earlier ones. Get<T> picks the cached dictionary by the requested type, and both GetArray
 * and the single-ID overload go through it.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System;
using System.Linq;
using Ixreria.BOD.Data.Configuration;
using UnityEngine;

namespace Ixreria.BOD {
    public class Configurations : MonoBehaviourSingleton<Configurations> {

        #region Loaded Values
    [TitleAttribute("Loaded Values")]
        [ShowInInspector]
        private Dictionary<string, MilestoneConfig> milestone;
        [ShowInInspector]
        private Dictionary<string, UnderpantsAttributeConfig> underpantsAttribute;
        [ShowInInspector]
        private Dictionary<string, UnderpantsModifierConfig> underpantsModifier;
        [ShowInInspector]
        private Dictionary<string, LootboxRollItemConfig> lootbox;
        [ShowInInspector]
        private Dictionary<string, CastleMetaConfig> castleMeta;
        [ShowInInspector]
        private Dictionary<string, GameUnlockableConfig> unlockables;
        [ShowInInspector]
        private Dictionary<string, TutorialConfig> tutorials;
        [ShowInInspector]
        private Dictionary<string, UpgradeConfig> upgrade;
        [ShowInInspector]
        private Dictionary<string, AttributeConfig> attribute;
        #endregion
        #region Aggregated Values
    /// <summary>
    /// Built from the loaded tables rather than read from a file.
    /// </summary>
    [TitleAttribute("Aggregated Values")]
        [ShowInInspector]
        private Dictionary<string, UnderpantsConfig> underpants;
        [ShowInInspector]
        private Dictionary<string, CastleConfig> castles;
        #endregion

        public void Initialize()
        {
            LoadFromTextFiles();
            LoadFromScriptableObjects();
            CreateAggregates();
        }

        /// <summary>
        /// Each table comes from ConfigurationLoader's text path, so its type name must appear in
        /// the name table.
        /// </summary>
        private void LoadFromTextFiles() {
            milestone = Load<MilestoneConfig>();
            underpantsAttribute = Load<UnderpantsAttributeConfig>();
            underpantsModifier = Load<UnderpantsModifierConfig>();
            lootbox = Load<LootboxRollItemConfig>();
            castleMeta = Load<CastleMetaConfig>();
            upgrade = Load<UpgradeConfig>();
            attribute = Load<AttributeConfig>();
        }

        private void LoadFromScriptableObjects() {
            unlockables = LoadScriptableObject<GameUnlockableConfig, GameUnlockableConfigList>();
            tutorials = LoadScriptableObject<TutorialConfig, TutorialConfigList>();
        }

        /// <summary>
        /// Turns the list into a dictionary keyed by ID; a repeated ID throws.
        /// </summary>
        private Dictionary<string, T> Load<T>() where T : IDataModel {
            return ConfigurationLoader.LoadText<T>().ConstructDict();
        }

        private Dictionary<string, T> LoadScriptableObject<T, U>() where T : IDataModel where U : UnityEngine.Object {
            return ConfigurationLoader.LoadFromScriptableObjects<T, U>().ConstructDict();
        }

        /// <summary>
        /// Must follow both loading steps, since it reads the attribute, modifier, castle meta and
        /// milestone tables.
        /// </summary>
        private void CreateAggregates() {
            CreateUnderpants();
            CreateCastles();
        }

        private void CreateUnderpants() {
            underpants = new Dictionary<string, UnderpantsConfig>();
            // Each attribute entry becomes one underpants config holding the modifiers whose
            // underpantsID equals its ID. An attribute with no matching modifiers gets an empty
            // array, and a modifier with an unknown underpantsID is left out.
            foreach(var attribute in underpantsAttribute.Values) {
                var modifiers = underpantsModifier.Values.Where(x => x.underpantsID == attribute.ID).ToArray();
                var underpant = new UnderpantsConfig(attribute, modifiers);

                underpants.Add(underpant.ID, underpant);
            }
        }

        private void CreateCastles() {
            castles = new Dictionary<string, CastleConfig>();
            foreach(var meta in castleMeta.Values) {
                // Milestones keep the enumeration order of the milestone table, not the order of
                // milestoneIds. Any listed ID with no milestone entry is skipped without an error.
                var milestones = milestone.Values.Where(x => meta.milestoneIds.Contains(x.ID)).ToArray();
                var castle = new CastleConfig(meta, milestones);

                castles.Add(meta.ID, castle);
            }
        }
    
        /// <summary>
        /// Unlisted types log an error and return an empty dictionary.
        /// </summary>
        public static Dictionary<string, T> Get<T>() where T : IDataModel {
            // Returns the cached dictionary itself, so a caller that adds or removes entries
            // changes it for all later callers. Before Initialize the matched field is still null,
            // and so is the result.
            var type = typeof(T);
            var ret = new Dictionary<string, T>();

            if (type == typeof(MilestoneConfig)) {
                ret = Instance.milestone as Dictionary<string, T>;
            }
            else if (type == typeof(UnderpantsAttributeConfig)) {
                ret = Instance.underpantsAttribute as Dictionary<string, T>;
            }
            else if (type == typeof(UnderpantsModifierConfig)) {
                ret = Instance.underpantsModifier as Dictionary<string, T>;
            }
            else if (type == typeof(LootboxRollItemConfig)) {
                ret = Instance.lootbox as Dictionary<string, T>;
            }
            else if (type == typeof(CastleMetaConfig)) {
                ret = Instance.castleMeta as Dictionary<string, T>;
            }
            else if (type == typeof(UpgradeConfig)) {
                ret = Instance.upgrade as Dictionary<string, T>;
            }
            else if (type == typeof(AttributeConfig)) {
                ret = Instance.attribute as Dictionary<string, T>;
            }
            else if (type == typeof(GameUnlockableConfig)) {
                ret = Instance.unlockables as Dictionary<string, T>;
            }
            else if (type == typeof(TutorialConfig)) {
                ret = Instance.tutorials as Dictionary<string, T>;
            }
            else if (type == typeof(UnderpantsConfig)) {
                ret = Instance.underpants as Dictionary<string, T>;
            }
            else if (type == typeof(CastleConfig)) {
                ret = Instance.castles as Dictionary<string, T>;
            }
            else {
                Debug.LogError($"Type {typeof(T).Name} is not defined.");
            }

            return ret;
        }

        /// <summary>
        /// Values come out in the dictionary's enumeration order; Blackboard pairs underpants
        /// configs with saved entries by this position.
        /// </summary>
        public static T[] GetArray<T>() where T : IDataModel {
            return Get<T>().Values.ToArray();
        }

        /// <summary>
        /// Throws KeyNotFoundException when the ID is absent, and NullReferenceException before
        /// Initialize.
        /// </summary>
        public static T Get<T>(string id) where T : IDataModel {
            return Get<T>()[id];
        }
    }

    public static class ConfigExtensions {

        /// <summary>
        /// Keys each item by its ID with Add, so a duplicate ID throws ArgumentException instead of
        /// overwriting; the array overload below does the same.
        /// </summary>
        public static Dictionary<string, T> ConstructDict<T>(this List<T> list) where T : IDataModel {
            var ret = new Dictionary<string, T>();
            for(var i = 0; i < list.Count; i++) {
                ret.Add(list[i].ID, list[i]);
            }

            return ret;
        }

        public static Dictionary<string, T> ConstructDict<T>(this T[] array) where T : IDataModel {
            var ret = new Dictionary<string, T>();
            for(var i = 0; i < array.Length; i++) {
                ret.Add(array[i].ID, array[i]);
            }

            return ret;
        }
    }    
}
