/*
 * Describes when an unlockable becomes available: a trigger type plus an optional number or
 * tutorial ID. Odin shows the number only for BeatDateX triggers and the ID field only for
 * CompleteTutorial triggers, whose dropdown lists all tutorial IDs; other trigger types get an
 * empty list.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
	[Serializable]
	public class GameUnlockableTrigger
	{
		public GameUnlockableTriggerType type;

		[ShowIf("IsValueType", false)]
		public int value;

		[ShowIf("IsStringType", false)]
		[ValueDropdown("GetValueStringDropdown")]
		public string id;

		private bool IsValueType
		{
			get
			{
				bool isValueType = false;
				switch (type)
				{
					case GameUnlockableTriggerType.BeatDateX: isValueType = true; break;
					default: isValueType = false; break;
				}
				return isValueType;
			}
		}

		private bool IsStringType
		{
			get
			{
				bool isStringType = false;
				switch (type)
				{
					case GameUnlockableTriggerType.CompleteTutorial: isStringType = true; break;
					default: isStringType = false; break;
				}
				return isStringType;
			}
		}

		List<string> _list = new List<string>();
		public List<string> GetValueStringDropdown()
		{
			if (type == GameUnlockableTriggerType.CompleteTutorial)
				return GlobalConstants.Tutorial.AllID;
			else return _list;
		}
	}
}
