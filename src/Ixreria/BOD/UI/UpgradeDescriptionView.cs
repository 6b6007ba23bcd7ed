/*
 * Detail panel for one upgrade: it is hidden at Start and shown by Construct. Construct fills the
 * title, the placeholder description, the upper-case inlay title and an icon loaded from Resources
 * by upgrade name, then subscribes to the level. Each Construct disposes the previous
 * subscription, so only the latest upgrade drives the level and cost texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Sirenix.OdinInspector;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class UpgradeDescriptionView : MonoBehaviour
    {
        [BoxGroup("Components")]
        public GameObject contents;
        [BoxGroup("Components")]
        public TextMeshProUGUI title;
        [BoxGroup("Components")]
        public TextMeshProUGUI desc;
        [BoxGroup("Components")]
        public TextMeshProUGUI level;
        [BoxGroup("Components")]
        public Button upgradeButton;
        [BoxGroup("Components")]
        public TextMeshProUGUI upgradeCost;

        [BoxGroup("Components")]
        public TextMeshProUGUI titleInlay;
        [BoxGroup("Components")]
        public Image iconInlay;

        UpgradeData upgrade;
        IDisposable stream;

        void Start()
        {
            // Construct must run after Start for the panel to stay visible, since this line hides
            // it.
            contents.SetActive(false);
        }

        public void Construct(UpgradeData upgrade)
        {
            this.upgrade = upgrade;

            if(!contents.activeSelf)
                contents.SetActive(true);

            if (stream != null)
                stream.Dispose();

            title.text = upgrade.upgradeName;
            desc.text = $"This is the description of lorem ipsum {upgrade.upgradeName}!";
            titleInlay.text = upgrade.upgradeName.ToUpperInvariant();

            iconInlay.sprite = Resources.Load<Sprite>($"Upgrade Icon/{upgrade.upgradeName}");

            stream = upgrade.level.Subscribe(OnLevelChanged);
        }

        void OnLevelChanged(int lv)
        {
            // A maxed upgrade shows fixed max texts in place of its level and Formula.Cost.
            if(upgrade.isMax) {
                level.text = "Maximum Lv";
                upgradeCost.text = "MAX";

                return;
            }

            level.text = $"Lv: {upgrade.level.Value} / {upgrade.maxLevel}";
            upgradeCost.text = $"{Formula.Cost(upgrade)}";
        }


    }
}
