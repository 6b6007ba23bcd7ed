/*
 * Editor-authored data for unlockable content: a ScriptableObject asset holds the list of configs,
 * each pairing a feature to unlock with the trigger that unlocks it. A config's ID comes from its
 * feature, formed as the feature type and a value joined by an underscore, where the value is the
 * GameFeature name for game-feature entries and the chosen string otherwise. Odin attributes show
 * only the field that fits the selected type and fill string choices from the enemy or tutorial ID
 * lists.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
	[Serializable, CreateAssetMenu(menuName = "BoD/Game Unlockable Config")]
	public class GameUnlockableConfigList : ScriptableObject, IDataModelList
	{
		public GameUnlockableConfig[] items;
		public IDataModel[] Items { get => items; }
	}

	[Serializable]
	public class GameUnlockableConfig : IDataModel
	{
		[HorizontalGroup("1", 0.5f, LabelWidth = 100)]
		public GameUnlockableFeature feature;

		[HorizontalGroup("1", 0.5f, LabelWidth = 100)]
		public GameUnlockableTrigger trigger;

		public string ID => feature.ID;
	}

	[Serializable]
	public class GameUnlockableFeature
	{
		public GameUnlockableFeatureType type;

		[ShowIf("IsGameFeature", false)]
		public GameFeature feature;

		[ShowIf("IsNotGameFeature", false)]
		[ValueDropdown("GetValueStringDropdown")]
		public string valueString;
		public string ID
		{
			get
			{
				var feature = IsGameFeature ? this.feature.ToString() : valueString;
				return string.Format("{0}_{1}", type, feature);
			}
		}

		private bool IsGameFeature
		{
			get
			{
				bool isGameFeature = false;
				switch (type)
				{
					case GameUnlockableFeatureType.GameFeature: isGameFeature = true; break;
					default: isGameFeature = false; break;
				}
				return isGameFeature;
			}
		}

		List<string> _list = new List<string>();
		public List<string> GetValueStringDropdown()
		{
			if (type == GameUnlockableFeatureType.Enemy)
				return GlobalConstants.Gameplay.AllEnemyID;
			else
				return GlobalConstants.Tutorial.AllID;
		}

		private bool IsNotGameFeature => !IsGameFeature;
	}
}
