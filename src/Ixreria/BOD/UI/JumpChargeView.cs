/*
 * Shows the player's jump charges as a row of slot items and animates charge events. Construct
 * must supply the PlayerJump and vehicle control before Initialize, because item spawning and
 * every subscription read them. Initialize builds one slot per possible charge, then subscribes to
 * charge, recharge and extra-charge streams and to jump-fail events; TakeUntilDisable drops these
 * subscriptions when the view is disabled. Fills are always recomputed from PlayerJump's current
 * values rather than kept locally, so any handler can redraw the whole row. Gaining an extra
 * charge plays a fly-in effect, then spawns any missing slots and refreshes the fills.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UniRx;
using System.Collections.Generic;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class JumpChargeView : MonoBehaviour
    {
        /// <summary>
        /// Non-null only while the jump-fail shake is playing; OnJumpFail uses it as a guard so
        /// repeated failures do not start overlapping shakes.
        /// </summary>
        private Sequence jumpFailSequence;

        [Title("Components")]
        public JumpChargeItemView normalPrefab;
        public JumpChargeItemView extraPrefab;
        public Transform layoutGroup;
        [ReadOnly]
        public PlayerJump playerJump;
        [ReadOnly]
        public DefaultVehicleControl control;

        [Title("Items")]
        public List<JumpChargeItemView> items;

        [Title("UI VFX")]
        public GameObject extraJumpSprite;
        public ParticleSystem extraJumpParticle;

        public void Construct(PlayerJump playerJump, DefaultVehicleControl control)
        {
            this.playerJump = playerJump;
            this.control = control;
        }

        public void Initialize()
        {
            InitializeItems();
            SubscribeStreams();
        }

        private void InitializeItems()
        {
            items = new List<JumpChargeItemView>();
            SpawnItems();
            extraJumpSprite.SetActive(false);
        }

        /// <summary>
        /// Fills gaps in items up to MaxCharge, both for destroyed entries and for newly added
        /// capacity, so calling it again after MaxCharge grows adds only the new slots.
        /// </summary>
        private void SpawnItems()
        {
            for (int i = 0; i < playerJump.MaxCharge; i++)
            {
                if (i == items.Count || items[i] == null) // if null (destroyed) or player increase max charge.
                {
                    // Slots below charge minus extraCharge use the normal prefab and the rest use
                    // the extra one. Example: MaxCharge 4, charge 3, extraCharge 1 gives normal
                    // slots at indices 0 and 1 and extra slots at 2 and 3.
                    JumpChargeItemView itemPrefab = (i < (playerJump.charge.Value - playerJump.extraCharge.Value)) ? normalPrefab : extraPrefab;
                    JumpChargeItemView item = Instantiate(itemPrefab, layoutGroup);
                    // Each new slot becomes the first sibling, so in the layout higher indices
                    // appear before lower ones.
                    item.transform.SetAsFirstSibling();
                    item.Initialize();
                    if (i == items.Count) items.Add(item); else items[i] = item;
                }
            }
        }

        private void SubscribeStreams()
        {
            playerJump.charge.TakeUntilDisable(this).Subscribe(OnChargeChanged);
            playerJump.rechargePoints.TakeUntilDisable(this).Subscribe(OnRechargePointsChanged);
            // Only positive extra-charge values trigger the effect; a drop back to zero is
            // filtered out.
            playerJump.extraCharge.Where(x => x > 0).TakeUntilDisable(this).Subscribe(_ => OnExtraCharge());
            control.OnJumpFail().TakeUntilDisable(this).Subscribe(_ => OnJumpFail());
        }

        /// <summary>
        /// Redraws every slot: all are cleared, those below charge are filled fully, and the slot
        /// at index charge shows partial recharge progress. Example with 4 slots, charge 2 and
        /// ChargePerc 0.4: fills become 1, 1, 0.4, 0. When charge equals the slot count, the
        /// partial fill is skipped by the bounds check in SetFill.
        /// </summary>
        private void OnChargeChanged(int charge)
        {
            for (int i = 0; i < items.Count; i++)
            {
                SetFill(i, 0);
            }
            if (charge > 0)
            {
                for (int i = 0; i < charge; i++)
                {
                    SetFill(i, 1);
                }
            }
            SetFill(charge, playerJump.ChargePerc);
        }

        /// <summary>
        /// Only the slot currently recharging changes; the pts argument is ignored and ChargePerc
        /// is read instead.
        /// </summary>
        private void OnRechargePointsChanged(float pts)
        {
            SetFill(playerJump.charge.Value, playerJump.ChargePerc);
        }

        /// <summary>
        /// Indices at or beyond the slot count are silently ignored.
        /// </summary>
        private void SetFill(int charge, float points)
        {
            if (charge < items.Count)
            {
                items[charge].Fill = points;
            }
        }

        /// <summary>
        /// The sprite pops in from scale 0 over 0.5s, then moves toward this view's local position
        /// while shrinking back to 0 over another 0.5s, for about 1s in total. SetUpdate(true) runs
        /// these tweens on unscaled time, so they keep playing while Time.timeScale is 0.
        /// </summary>
        private void OnExtraCharge()
        {
            extraJumpSprite.SetActive(true);
            // The starting scale and position are captured before tweening so the completion
            // handler can restore them for the next play.
            Vector3 scale = extraJumpSprite.transform.localScale, position = extraJumpSprite.transform.localPosition;

            Tweener extraSpriteScale = extraJumpSprite.transform.DOScale(0, .5f).From().SetEase(Ease.OutBack).SetUpdate(true);   
            Tweener extraSpriteMoveX = extraJumpSprite.transform.DOLocalMoveX(transform.localPosition.x, .5f).SetEase(Ease.OutQuad).SetUpdate(true);
            Tweener extraSpriteMoveY = extraJumpSprite.transform.DOLocalMoveY(transform.localPosition.y, .5f).SetEase(Ease.InBack).SetUpdate(true);
            Tweener extraSpriteScaleDown = extraJumpSprite.transform.DOScale(0, .5f).SetEase(Ease.InQuart).SetUpdate(true);
            
            // Scale -> MoveX + MoveY + ScaleDown
            DOTween.Sequence()
                .Append(extraSpriteScale)
                .Append(extraSpriteMoveX)
                .Join(extraSpriteMoveY)
                .Join(extraSpriteScaleDown)
                .OnComplete(() => {
                    extraJumpSprite.SetActive(false);
                    extraJumpSprite.transform.localScale = scale;
                    extraJumpSprite.transform.localPosition = position;
                    extraJumpParticle.Play();
                    // The layout bounce is set to scaled time, unlike the sprite tweens, so it
                    // freezes while the game is paused. It stretches Y to 1.2 and back over 0.6s.
                    Tweener layoutGroupScaleUp = layoutGroup.DOScaleY(1.2f, .3f).SetEase(Ease.OutQuad).SetUpdate(false);
                    Tweener layoutGroupScaleDown = layoutGroup.DOScaleY(1f, .3f).SetEase(Ease.InQuad).SetUpdate(false);
                    DOTween.Sequence().Append(layoutGroupScaleUp).Append(layoutGroupScaleDown).SetUpdate(false).Play();
                    // Runs after the effect so the new slot appears once the sprite arrives, and
                    // the refresh then applies the new charge to all slots, including the one just
                    // added.
                    SpawnItems();
                    OnChargeChanged(playerJump.charge.Value);
                })
                .SetUpdate(true)
                .Play();
        }

        private void OnJumpFail()
        {
            // The shake plays only when no charge is left; failures with charge remaining, or
            // during a running shake, show nothing.
            if (playerJump.charge.Value <= 0 && jumpFailSequence == null)
            {
                // Scale up and shake start together; scale down follows after 0.15s, so the
                // sequence lasts 0.3s on unscaled time.
                Tweener scaleUp = transform.DOScale(1.2f, .15f).SetEase(Ease.OutQuad).SetUpdate(true);
                Tweener scaleDown = transform.DOScale(1f, .15f).SetEase(Ease.InQuad).SetUpdate(true);
                Tweener shake = transform.DOShakeRotation(.3f, 10f, 10).SetUpdate(true);
                jumpFailSequence = DOTween.Sequence().SetUpdate(true)
                    .Append(shake)
                    .Join(scaleUp).Append(scaleDown)
                    .OnComplete(() => { jumpFailSequence = null; })
                    .Play();
            }
        }
    }
}
