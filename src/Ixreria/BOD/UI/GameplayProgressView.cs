/*
 * Shows run progress as a slider: the player's distance divided by the terrain length known so
 * far. Wall markers and a best-distance marker sit along the bar at the same ratio. When the
 * tracker reports a higher milestone, that milestone's length is added and every marker is moved,
 * because the same world x sits further left on a longer bar. Construct must run before
 * Initialize.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class GameplayProgressView : MonoBehaviour
    {
        [TitleAttribute("Components")]
        public Slider progress;
        public RectTransform progressRectTransform;
        public Transform markerParent;
        public Transform distanceParent;

        [TitleAttribute("Prefabs")]
        public GameObject markerPrefab;
        public GameObject distancePrefab;

        [TitleAttribute("Injectable Components")]
        GameplayTracker tracker;
        SpawnController spawnController;

        float terrainLength;
        int highestMilestone;

        [ShowInInspector]
        GroundLengthData lengthData;

        List<Transform> walls = new List<Transform>();
        Transform distanceMarker;
        float maxDistance;


        public void Construct(GameplayTracker tracker, SpawnController spawnController)
        {
            this.tracker = tracker;
            this.spawnController = spawnController;
        }

        public void Initialize()
        {
            // Milestones 0 through this index get a wall marker, so an index of 2 spawns three.
            highestMilestone = Blackboard.GameplayProgress.milestoneIdx.Value;

            lengthData = spawnController.groundLengthData;
            terrainLength = spawnController.terrainLength;

            InitializeItemsPositions();
            SubscribeStreams();
        }

        void InitializeItemsPositions()
        {
            for (int i = 0; i < highestMilestone + 1; i++)
            {
                walls.Add(Spawn(markerPrefab, markerParent, lengthData.wallPositions[i]));
            }

            maxDistance = tracker.maxDistance;

            // No marker is made for a zero maxDistance, and AddNewWall checks the same value, so
            // the null distanceMarker is never touched.
            if (maxDistance != 0.0f)
            {
                distanceMarker = Spawn(distancePrefab, distanceParent, maxDistance);
            }
        }

        void SubscribeStreams()
        {
            tracker.distance
                .TakeUntilDisable(this)
                .Subscribe(OnPlayerPositionChanged);

            tracker.milestone
                .TakeUntilDisable(this)
                .Subscribe(AddNewWall);
        }

        void OnPlayerPositionChanged(float posX)
        {
            progress.value = GetSliderProgress(posX);
        }

        float GetSliderProgress(float worldPosX)
        {
            // Example: x 250 on a terrain length of 1000 gives 0.25.
            return worldPosX / terrainLength;
        }

        Transform Spawn(GameObject prefab, Transform parent, float position)
        {
            var marker = Instantiate(prefab, parent).transform;
            marker.localPosition = NewPosition(position);

            return marker;
        }

        void AddNewWall(int milestone)
        {
            // Only a higher, non-zero milestone counts; a value equal to the stored one, such as
            // the stream's current value, is ignored.
            if (milestone > highestMilestone && milestone != 0)
            {
                highestMilestone = milestone;
                terrainLength += lengthData.terrainLengths[milestone];            
                
                // The loop below places this marker, with the others, from wallPositions by list
                // index.
                walls.Add(Spawn(markerPrefab, markerParent, milestone));

                // For example, a wall at 500 sits at half of a 1000-long bar but at a third of a
                // 1500-long bar.
                for (int i = 0; i < walls.Count; i++)
                {
                    walls[i].localPosition = NewPosition(lengthData.wallPositions[i]);
                }

                if (maxDistance != 0.0f)
                {
                    distanceMarker.localPosition = NewPosition(maxDistance);
                }

                // Refreshes the slider with the current distance against the new length.
                OnPlayerPositionChanged(tracker.distance.Value);
            }


        }

        Vector3 NewPosition(float position)
        {
            Vector3 result = Vector3.zero;
            // For example, a sizeDelta.x of 600 at a ratio of 0.25 gives a local x of 150, with y
            // and z at 0.
            result.x = progressRectTransform.sizeDelta.x * GetSliderProgress(position);

            return result;
        }
    }
}
