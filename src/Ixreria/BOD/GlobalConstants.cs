/*
 * Collects shared constants for gameplay, systems, lootbox timing and tutorials, plus two lists
 * discovered from Resources on first use. The lists are cached in static fields once built, so
 * later reads skip the asset scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GlobalConstants 
    {
        public const string EMPTY_ID        = "Empty";
        public const string NORMAL_ID       = "Normal";

        /// <summary>
        /// Must be assigned before GetAttributeData is called; the lookup throws for an unknown ID.
        /// </summary>
        public static AttributeConstructor attrModifier;

        public static AttributeData GetAttributeData(string id)
        {
            return attrModifier.items[id];
        }

        public class Gameplay {
            public const float                 CoinsPerEnemy = 3f;
            public const int                   GroundEnemySpawnRollAmt = 5;
            public const int                   AerialEnemySpawnRollAmt = 3;
            public const float                 TerrainLength = 10f;
            public const float                 WallLength = 25f;
            public const float                 GroundEnemySpawnHeight = 1f;
            public const float                 LootboxSpawnIndex = 17f;
            /// <summary>
            /// Includes EMPTY_ID alongside the two enemy IDs.
            /// </summary>
            public static readonly List<string> DefaultUnlockedEnemies = new List<string> { EMPTY_ID, "GroundEnemy_Normal", "AerialEnemy_Normal" };

            public const string                 LootboxCarrierID = "AerialEnemy_LootboxCarrier";

            public static List<string> _allEnemyID;
            /// <summary>
            /// Ground enemy asset names come first, then aerial ones. The list is built once and
            /// the same instance is returned afterwards, so changes made to it persist.
            /// </summary>
            public static List<string> AllEnemyID {
                get {
                    if (_allEnemyID == null) {
                        _allEnemyID = Resources.LoadAll("GroundEnemy").Select(x => x.name).ToList();
                        _allEnemyID.AddRange(Resources.LoadAll("AerialEnemy").Select(x => x.name));
                    }
                    return _allEnemyID;
                }
            }
        }

        public class Systems {
            public const int                   UnderpantsModifierNum = 4;
            public const int                   LootboxItemsPerRoll = 4;
            /// <summary>
            /// Minimum gap in minutes between losing and regaining focus for AppTracker to count a
            /// new session.
            /// </summary>
            public const float                 SessionRuntimeMinutes = 30;
        }
       
        public class Lootbox
        {
            public const int                   AirdropNormalCount = 1;
            public const int                   AirdropWithAdsCount = 3;

            /// <summary>
            /// TimeSpan takes hours, minutes and seconds: two hours here and for the carrier, three
            /// minutes for the tutorial airdrop. These fields are static but not readonly, so code
            /// elsewhere can replace them.
            /// </summary>
            public static TimeSpan             AirdropCooldown = new TimeSpan(2, 0, 0);
            public static TimeSpan             LootboxCarrierCooldown = new TimeSpan(2, 0, 0);
            public static TimeSpan             TutorialAirdropCooldown = new TimeSpan(0, 3, 0);
        }

        public class Tutorial
        {
#region Tutorial Scene
            public static List<string> _allIDs;
            public static List<string> AllID {
                get {
                    if (_allIDs == null) {
                        // Collects the ID of every TutorialFSM asset under the Tutorial resources
                        // folder, once.
                        _allIDs = Resources.LoadAll<TutorialFSM>("Tutorial").Select(x => x.ID).ToList();
                    }

                    return _allIDs;
                }
            }
#endregion
        }
    }
}
