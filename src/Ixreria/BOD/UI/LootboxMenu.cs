/*
 * Presents one or more lootboxes in turn, each opened by a tap and dismissed with "tap to
 * continue". Rewards are held as a queue of reward lists, one list per box. The static Open
 * methods show the menu, store the queue and callback on the singleton Instance, reset the view
 * and subscribe to its buttons. Opening dequeues the next list into the view. Continuing resets
 * the view while lists remain, or closes the menu and then runs the completion callback.
 */
using System.Collections.Generic;
using System;
using Ixreria.MenuSystem;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class LootboxMenu : Menu<LootboxMenu>
    {
        public LootboxView view;

        private Queue<List<LootboxReward>> rewardQueue;
        private Action completeCallback;
        
        /// <summary>
        /// Wraps a single reward list in a one-item queue so both overloads share the same path.
        /// </summary>
        public static void Open(List<LootboxReward> reward, Action callback)
        {
            Queue<List<LootboxReward>> rewardQueue = new Queue<List<LootboxReward>>();
            rewardQueue.Enqueue(reward);
            Open(rewardQueue, callback);
        }

        public static void Open(Queue<List<LootboxReward>> rewardQueue, Action callback)
        {
            Open();
            Instance.rewardQueue = rewardQueue;
            Instance.completeCallback = callback;
            Instance.Initialize();
        }

        private void Initialize()
        {
            view.Initialize();
            SubscribeObservables();
        }

        private void SubscribeObservables()
        {
            view.openLootboxButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnOpenLootboxClicked());
            view.tapToContinueButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnTapToContinueClicked());
        }

        /// <summary>
        /// Each click consumes one list. Queue.Dequeue throws InvalidOperationException on an empty
        /// queue; the view hides this button once a box is opened.
        /// </summary>
        private void OnOpenLootboxClicked()
        {
            view.Open(rewardQueue.Dequeue());
        }

        /// <summary>
        /// Example with two queued boxes: after the first is opened one list remains, so continuing
        /// resets the view; after the second, the count is 0 and the menu closes.
        /// </summary>
        private void OnTapToContinueClicked()
        {
            if (rewardQueue.Count > 0)
            {
                view.Initialize();
            }
            else
            {
                CloseMenu();
            }
        }

        /// <summary>
        /// The menu closes before the callback runs, so a callback that opens another menu does so
        /// after this one is gone.
        /// </summary>
        private void CloseMenu()
        {
            Close();
            completeCallback?.Invoke();
        }

        /// <summary>
        /// Back input is ignored so the reveal cannot be skipped.
        /// </summary>
        public override void OnBackPressed() { /* do nothing*/ }
    }
}
