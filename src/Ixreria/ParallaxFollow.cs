using System.Collections.Generic;
using UnityEngine;

namespace Ixreria
{
    /// <summary>
    /// Endless horizontal scroller: sprites form a row, and whenever the leftmost one leaves the
    /// camera view it is moved to the right end of the row.
    /// </summary>
    public class ParallaxFollow : MonoBehaviour
    {
        public SpriteRenderer[] sprites;
        public Camera cam;

        Plane[] planes = new Plane[6];
        Queue<SpriteRenderer> queue;

        SpriteRenderer sprToCheck;
        SpriteRenderer lastSprite;
        float _offset;

        /// <summary>
        /// Items must be laid out before queueing so the last enqueued sprite is also the rightmost
        /// one.
        /// </summary>
        private void Start ()
        {
            // pre-positioning items
            InitiateItemsPosition ();

            // pushing items into queue
            queue = new Queue<SpriteRenderer> ();
            for (int i = 0; i < sprites.Length; i++)
            {
                AddToQueue (sprites[i]);
            }

            // update item to check
            UpdateFrustumCheck ();
        }

        /// <summary>
        /// Only one sprite is recycled per frame, so a very fast camera can outrun the row.
        /// </summary>
        private void Update ()
        {
            // check if camera can see item
            if (OutOfScreen)
            {
                // position item at last item
                SpriteRenderer newItem;
                // Order matters: the off-screen sprite is placed after the current tail and enqueued
                // as the new tail, and only then is the next head dequeued, so a single sprite
                // follows itself.
                newItem = TryPositionItems (lastSprite, sprToCheck);
                AddToQueue (newItem);
                UpdateFrustumCheck ();
            }
        }

        /// <summary>
        /// Chains each sprite to the right of the previous one in array order; with zero or one
        /// sprite there is nothing to chain.
        /// </summary>
        void InitiateItemsPosition ()
        {
            if (sprites.Length <= 1)
            {
                return;
            }

            for (int i = 1; i < sprites.Length; i++)
            {
                TryPositionItems (sprites[i - 1], sprites[i]);
            }
        }

        /// <summary>
        /// Places the current item so its left edge meets the last item's right edge: its pivot sits
        /// the last item's offset plus its own width less its own offset to the right of the last
        /// item's pivot.
        /// </summary>
        SpriteRenderer TryPositionItems (SpriteRenderer lastItem, SpriteRenderer currentItem)
        {
            Vector3 pos = lastItem.transform.position;
            pos.x += CalculateOffset (lastItem) + currentItem.sprite.bounds.size.x - CalculateOffset (currentItem);
            currentItem.transform.position = pos;
            return currentItem;
        }

        void UpdateFrustumCheck ()
        {
            // get item to use next time
            sprToCheck = queue.Dequeue ();
            _offset = CalculateOffset (sprToCheck);
        }

        /// <summary>
        /// Distance from the pivot to the right edge in world units. For a centred pivot (0.5) the
        /// first term is 0 and the result is the half-width; for a left pivot (0) it is 2 ×
        /// extents, the full width.
        /// </summary>
        float CalculateOffset (SpriteRenderer sprite)
        {
            Sprite spr = sprite.sprite;
            float value = (spr.pivot.x / spr.rect.size.x);
            value = ((0.5f - value) / 0.5f) * spr.bounds.extents.x;
            value = value + spr.bounds.extents.x;

            return value;
        }

        /// <summary>
        /// True once the right edge of the head sprite is at or left of the viewport's left edge (x
        /// ≤ 0), meaning it is fully scrolled past.
        /// </summary>
        bool OutOfScreen
        {
            get
            {
                Vector2 sprPosition = new Vector2(sprToCheck.transform.position.x + _offset, sprToCheck.transform.position.y);
                Vector2 outOfScreenBound = cam.WorldToViewportPoint (sprPosition);
                return outOfScreenBound.x <= 0;
            }
        }

        void AddToQueue (SpriteRenderer sprite)
        {
            queue.Enqueue (sprite);
            lastSprite = sprite;
        }
    }
}
