/*
 * Fills one lootbox reward card with its sprite and, for coin rewards, the amount.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class LootboxCardItemView : MonoBehaviour
    {
        public Image image;
        public TextMeshProUGUI details;

        public void Initialize(LootboxReward reward)
        {
            // Details are hidden first so a reused card never keeps a previous coin amount.
            details.gameObject.SetActive(false);
            if (reward.rewardType == LootboxRewardType.Coins)
            {
                details.gameObject.SetActive(true);
                details.text = reward.amount.ToString();
            }
            // The reward ID is used as a Resources path; Resources.Load returns null when nothing
            // matches, leaving the image without a sprite.
            image.sprite = Resources.Load<Sprite>(reward.ID);
        }
    }
}
