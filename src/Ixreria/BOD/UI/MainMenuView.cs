/*
 * Lays out the main menu's text, tabs, buttons and a progress bar of the player's furthest
 * distance in the active castle. Initialize enables only the first tab, then builds the bar. It
 * reads max distance and milestone index from the Blackboard's gameplay progress and sums terrain
 * lengths up to the highest milestone reached. It places one marker per reached milestone, then
 * sets the slider. Both markers and the slider divide world distance by that summed length, so it
 * must be computed first.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class MainMenuView : MonoBehaviour
    {
        [Title("TextMeshes")]
        public TextMeshProUGUI playerLevel;
        public TextMeshProUGUI playerName;
        public TextMeshProUGUI speech;

        [Title("Tabs")]
        public Button wardrobeButton;
        public MainMenuTabItemView[] tabItems;

        [Title("Buttons")]
        public Button playButton;
        public Button feedbackButton;

        [Title("Progress")]
        public Slider progress;
        public GameObject milestonePrefab;
        public Transform milestoneParent;
        public RectTransform progressRectTransform;

        private float furthestDistance;
        private int highestMilestone;
        private float terrainLength;
        private GroundLengthData groundLengthData;

        public void Initialize()
        {
            InitizializeTabs();
            InitializeProgressBar();
        }

        private void InitizializeTabs()
        {
            for (int i = 0; i < tabItems.Length; i++)
            {
                // Only the first tab is interactable; every other tab is disabled.
                tabItems[i].SetInteractable(i == 0);
            }
        }

        private void InitializeProgressBar()
        {
            furthestDistance = Blackboard.GameplayProgress.maxDistance.Value;
            highestMilestone = Blackboard.GameplayProgress.milestoneIdx.Value;
            groundLengthData = new GroundLengthData(Blackboard.GameplayProgress.ActiveCastle.milestones);
            CalculateTerrain();
            SpawnMilestones();
            progress.value = GetSliderProgress(furthestDistance);
        }

        /// <summary>
        /// The sum includes index highestMilestone itself. Example: milestone index 1 and lengths
        /// 100 and 200 give 300.
        /// </summary>
        private void CalculateTerrain()
        {
            for (int i = 0; i <= highestMilestone; i++)
            {
                terrainLength += groundLengthData.terrainLengths[i];
            }
        }

        private void SpawnMilestones()
        {
            // Milestone index n spawns n + 1 markers, one for each wall up to and including n.
            for (int i = 0; i < highestMilestone + 1; i++)
            {
                Spawn(milestonePrefab, milestoneParent, groundLengthData.wallPositions[i]);
            }
        }

        private Transform Spawn(GameObject prefab, Transform parent, float position)
        {
            Transform instance = Instantiate(prefab, parent).transform;
            instance.localPosition = NewPosition(position);
            return instance;
        }

        /// <summary>
        /// x is the bar width times the fraction of terrain covered. Example: width 600, position
        /// 150, terrain 300 gives x = 300.
        /// </summary>
        private Vector3 NewPosition(float position)
        {
            Vector3 newPosition = Vector3.zero;
            newPosition.x = progressRectTransform.sizeDelta.x * GetSliderProgress(position);
            return newPosition;
        }

        /// <summary>
        /// Returns the fraction of the summed terrain; with a terrain length of 0 this float
        /// division yields infinity or NaN.
        /// </summary>
        private float GetSliderProgress(float worldPosX)
        {
            return worldPosX / terrainLength;
        }
    }
}
