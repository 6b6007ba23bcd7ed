/*
 * Drives the in-run HUD. The coin text follows the tracker's coin stream, the boss health slider
 * follows the boss health value, and the speed label is rewritten every frame from the player's x
 * velocity. Static GameEvents toggle the pause button, swap in the beyond-the-wall HUD, slide the
 * panels away on the result, and animate a lootbox flying to the coin counter. Construct must run
 * before the first Update, which reads the player. Streams and event handlers are dropped on
 * disable, and only Initialize adds them back.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class GameplayHUDView : MonoBehaviour
    {
        [TitleAttribute("Text")]
        public TextMeshProUGUI coins;
        public TextMeshProUGUI speed;

        [TitleAttribute("Sliders")]
        public Slider bossHPProgress;
        public RectTransform bossHPParent;
        public RectTransform progressParent;
        public Transform markerParent;
        public Transform distanceParent;

        [TitleAttribute("Buttons")]
        public Button pause;

        [TitleAttribute("OtherComponents")]
        public GameObject normalHUD;
        public GameObject beyondTheWallHUD;

        [TitleAttribute("UI VFX")]
        public GameObject lootboxSprite;

        [TitleAttribute("Variables")]
        float maxSpeed;

        [TitleAttribute("Injectable Components")]
        Player player;
        GameplayTracker tracker;
        SpawnController spawnController;

        float SliderHPProgress
        {
            get
            {
                // The current boss health as a share of the active castle's full boss HP.
                return Blackboard.GameplayProgress.bossHealth.Value / Blackboard.GameplayProgress.ActiveCastle.BossHp;
            }
        }


        public void Construct(Player player, GameplayTracker gameTracker, SpawnController spawnController)
        {
            this.player = player;
            this.tracker = gameTracker;
            this.spawnController = spawnController;
        }

        public void Initialize(Underpants underpants, bool isTutorial)
        {
            // Hidden until a lootbox hit shows it.
            lootboxSprite.SetActive(false);

            // Tutorial runs get no pause button.
            pause.gameObject.SetActive(!isTutorial);

            // Read once, so later changes to the underpants' maxSpeed do not reach the label.
            maxSpeed = underpants.maxSpeed;

            SubscribeStreams();
            SubscribeEvents();
        }

        void OnDisable()
        {
            // GameEvents members are static, so the handlers must be removed here or the disabled
            // view keeps getting called.
            UnsubscribeEvents();
        }


        void SubscribeStreams()
        {
            tracker.coins
                .TakeUntilDisable(this)
                .Subscribe(value => coins.text = value.ToString());

            Blackboard.GameplayProgress.bossHealth
                .TakeUntilDisable(this)
                .Subscribe(_ => OnHitBoss());
        }

        void Update()
        {
            // The x velocity is shown with no decimals. For example, 12.6 with a maximum of 30
            // reads "13 / 30".
            speed.text = string.Format("{0} / {1}", player.movement.Velocity.x.ToString("0."), maxSpeed);
        }

        void SubscribeEvents()
        {
            // Added in Initialize and removed in OnDisable, so re-enabling without a new
            // Initialize leaves the view without these handlers.
            GameEvents.onDisablePauseE += DisablePause;
            GameEvents.onEnablePauseE += EnablePause;
            GameEvents.onPlayerBeyondTheWallE += OnPlayerBeyondTheWall;
            GameEvents.onResultE += OnResult;
            GameEvents.onHitLootboxE += OnHitLootbox;
        }

        void UnsubscribeEvents()
        {
            GameEvents.onDisablePauseE -= DisablePause;
            GameEvents.onEnablePauseE -= EnablePause;
            GameEvents.onPlayerBeyondTheWallE -= OnPlayerBeyondTheWall;
            GameEvents.onResultE -= OnResult;
            GameEvents.onHitLootboxE -= OnHitLootbox;
        }
        


        void OnPlayerBeyondTheWall()
        {
            normalHUD.SetActive(false);
            progressParent.gameObject.SetActive(false);

            beyondTheWallHUD.SetActive(true);
        }

        void OnResult()
        {
            normalHUD.SetActive(false);
            // Slides both panels to anchored x −500 over 0.3 s instead of deactivating them.
            progressParent.DOAnchorPosX(-500.0f, 0.3f);
            bossHPParent.DOAnchorPosX(-500.0f, 0.3f);
        }

        void OnHitBoss()
        {
            bossHPProgress.value = SliderHPProgress;
        }

        void DisablePause()
        {
            pause.gameObject.SetActive(false);
        }

        void EnablePause()
        {
            pause.gameObject.SetActive(true);
        }

        void OnHitLootbox()
        {
            lootboxSprite.SetActive(true);
            Vector3 scale = lootboxSprite.transform.localScale, position = lootboxSprite.transform.position;

            // From() makes the sprite grow from zero to its saved scale, with OutBack overshooting
            // slightly.
            Tweener popIn = lootboxSprite.transform.DOScale(0.0f, 0.5f).From()
                .SetEase(Ease.OutBack);
            // X and Y use different eases, so the flight to the coin counter curves instead of
            // running straight.
            Tweener moveX = lootboxSprite.transform.DOMoveX(coins.transform.position.x, 0.5f).SetEase(Ease.InBack);
            Tweener moveY = lootboxSprite.transform.DOMoveY(coins.transform.position.y, 0.5f).SetEase(Ease.OutQuad);
            // Scales from full size to zero during the flight, so the sprite vanishes at the
            // counter.
            Tweener shrink = lootboxSprite.transform.DOScale(0.0f, 0.5f).SetEase(Ease.InQuart);

            // The pop-in runs alone, then the move to the coin counter and the shrink run
            // together; the sprite hides when done and gets its scale and place back for the next hit.
            DOTween.Sequence()
                .Append(popIn)
                .Append(moveX)
                .Join(moveY)
                .Join(shrink)
                .OnComplete(() => { lootboxSprite.SetActive(false); lootboxSprite.transform.localScale = scale; lootboxSprite.transform.position = position; })
                .Play();
        }
    }
}
