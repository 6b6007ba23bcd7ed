/*
 * Drives the lootbox reveal screen: a Spine animation of the box, the open and continue buttons,
 * and a row of big reward cards. Initialize returns to the idle state with a looping "default"
 * animation, only the open button visible and the cards moved to the top. Open stores the rewards,
 * plays the opening animation and sound, then starts a coroutine that drops each card to the
 * center with its reward and finally shows "tap to continue". Initialize must run before each Open
 * so the cards start from the top.
 */
using System.Collections.Generic;
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Spine.Unity;

namespace Ixreria.BOD.UI
{
    public class LootboxView : MonoBehaviour
    {
        [Title("Base Components")]
        public SkeletonGraphic spine;
        public TextMeshProUGUI tapToContinueText;
        public Button openLootboxButton;
        public Button tapToContinueButton;

        [Title("Big Cards")]
        public LootboxCardItemView[] bigCards;
        public RectTransform bigCardCenter;
        public RectTransform bigCardTop;

        [Title("Small Cards")]
        public Image[] smallCards;
        public RectTransform smallCardCenter;
        public RectTransform smallCardTop;
        private List<LootboxReward> rewards;

        public void Initialize()
        {
            spine.AnimationState.SetAnimation(0, "default", true);
            openLootboxButton.gameObject.SetActive(true);
            tapToContinueButton.gameObject.SetActive(false);
            tapToContinueText.gameObject.SetActive(false);
            InitializePositions();
        }

        public void Open(List<LootboxReward> rewards)
        {
            this.rewards = rewards;
            openLootboxButton.gameObject.SetActive(false);
            // "open" plays once and "fadeOut" is queued right after it on the same track. The
            // manual LateUpdate applies the new animation in this frame instead of the next.
            spine.AnimationState.SetAnimation(0, "open", false);
            spine.AnimationState.AddAnimation(0, "fadeOut", false, 0);
            spine.LateUpdate();
            AudioPlayer.Instance.PlaySFX(SfxGame.openLootbox);
            StartCoroutine(ThrowSmallCards());
        }

        private void InitializePositions()
        {
            for (int i = 0; i < smallCards.Length; i++)
            {
                // A zero-duration tween moves the card to the top immediately.
                bigCards[i].GetComponent<RectTransform>().DOAnchorPosY(bigCardTop.anchoredPosition.y, 0);
            }
        }

        /// <summary>
        /// The rewards list needs at least as many entries as bigCards, or indexing throws. With
        /// three cards, drops start at 1.2s, 1.35s and 1.5s; the continue prompt appears about
        /// 2.65s after Open. WaitForSeconds uses scaled time, so the sequence pauses when
        /// Time.timeScale is 0.
        /// </summary>
        private IEnumerator ThrowSmallCards()
        {
            yield return new WaitForSeconds(1.2f);
            for (int i = 0; i < bigCards.Length; i++)
            {
                LootboxCardItemView bigCard = bigCards[i];
                bigCard.Initialize(rewards[i]);
                bigCard.GetComponent<RectTransform>().DOAnchorPosY(bigCardCenter.anchoredPosition.y, .3f).SetEase(Ease.OutBack);
                AudioPlayer.Instance.PlaySFX(SfxGame.swoosh);
                yield return new WaitForSeconds(.15f);
            }
            yield return new WaitForSeconds(1);
            tapToContinueText.gameObject.SetActive(true);
            tapToContinueButton.gameObject.SetActive(true);
        }
    }
}
