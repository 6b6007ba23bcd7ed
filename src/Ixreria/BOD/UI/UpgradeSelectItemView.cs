/*
 * Table cell for one upgrade: Construct sets its icon from Resources by upgrade name and, while
 * enabled, keeps the slider at level over maxLevel; for example, level 2 of 5 gives 0.4.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class UpgradeSelectItemView : MonoBehaviour
    {
        [BoxGroup("Components")]
        public Button button;
        [BoxGroup("Components")]
        public Image icon;
        [BoxGroup("Components")]
        public Slider slider;

        UpgradeData upgrade;

        public void Construct(UpgradeData upgrade)
        {
            this.upgrade = upgrade;
            icon.sprite = Resources.Load<Sprite>($"Upgrade Icon/{upgrade.upgradeName}");

            upgrade.level
                    .TakeUntilDisable(this)
                    .Subscribe(OnLevelChanged);
        }

        void OnLevelChanged(int level)
        {
            slider.value = (float)level / upgrade.maxLevel;
        }
    }
}
