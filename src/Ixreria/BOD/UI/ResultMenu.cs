/*
 * Shows the results at the end of a run. ResultMenu.Open opens the menu, stores the run's
 * GameplayTracker and a quit callback, then has ResultView fill its texts and play the slide-in.
 * The home button goes through OnBackPressed, which runs the callback before closing. ResultView
 * reads the run totals from the tracker and the inventory totals from Blackboard once, when the
 * menu opens, so later changes do not refresh the texts.
 */
using System;
using DG.Tweening;
using Ixreria.MenuSystem;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI {
    public class ResultMenu : Menu<ResultMenu> {
        public ResultView view;

        GameplayTracker tracker;
        Action          quitCallback;

        /// <summary>
        /// tracker and quitCallback must be assigned before Initialize, because
        /// ResultView.Initialize reads the tracker straight away.
        /// </summary>
        public static void Open(Action onQuit, GameplayTracker tracker) {
            Open();
            Instance.tracker      = tracker;
            Instance.quitCallback = onQuit;
            Instance.Initialize();
        }

        void Initialize() {
            InitializeView();
            SubscribeObservables();
        }

        void InitializeView() {
            view.Initialize(tracker);
        }

        void SubscribeObservables() {
            view.home.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Subscribe(_ => OnBackPressed());
        }

        public override void OnBackPressed() {
            // The quit callback runs first and Close second; a null callback is skipped.
            quitCallback?.Invoke();
            Close();
        }
    }

    public class ResultView : MonoBehaviour {
        [Title("Rewards")]
        public TextMeshProUGUI distance;

        public TextMeshProUGUI reward;

        [Title("Inventory")]
        public TextMeshProUGUI gems;

        public TextMeshProUGUI coins;

        [Title("Other Components")]
        public Button home;

        public Transform     newRecord;
        public RectTransform resultPanel;

        GameplayTracker tracker;

        public void Initialize(GameplayTracker tracker) {
            this.tracker = tracker;
            InitializeTexts();
            OpenAnimation();
        }

        void InitializeTexts() {
            // N0 adds group separators and drops decimals in the current culture; for example,
            // 12345 becomes "12,345" under en-US.
            distance.text = tracker.distance.Value.ToString("N0");
            reward.text   = tracker.coins.Value.ToString("N0");
            coins.text    = Blackboard.Inventory.coins.Value.ToString("N0");
            gems.text     = Blackboard.Inventory.gems.Value.ToString("N0");
        }

        void OpenAnimation() {
            // Whether the new-record badge shows is decided only after the panel has finished
            // sliding to x = 0, which takes 0.3 s.
            resultPanel.DOAnchorPosX(0f, .3f).OnComplete(() => ActivateNewRecord(tracker.isNewRecord));
        }

        void ActivateNewRecord(bool isNewRecord) {
            newRecord.gameObject.SetActive(isNewRecord);
            if (!isNewRecord) return;
            newRecord.localScale = new Vector2(2f, 2f);
            newRecord.DOScale(new Vector2(1f, 1f), .5f).SetEase(Ease.InOutElastic);
        }
    }
}
