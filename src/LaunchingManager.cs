/*
 * Drives the pre-launch menu. A UI button passes a mode index to ChooseLaunchingState, which
 * stores the mode and its arrow in the shared LaunchingState, enables that mode's objects and
 * hides the panel. When a launch is raised, the launch and power-angle buttons are hidden and the
 * boost button appears.
 */
using UnityEngine;

/// <summary>
/// This manage the launching of the ball
/// </summary>
public class LaunchingManager : MonoBehaviour
{
    public GameObject[] powerMeterObject = default;
    public GameObject[] angleDirectionObject = default;
    public GameObject[] powerAngleObject = default;
    public Transform staticArrow = default;
    public Transform dynamicArrow = default;
    public LaunchingState launchState = default;
    public GameObject uiPanel = default;

    public GameObject launchingButton = default;
    public GameObject powerangleButton = default;
    public GameObject boostButton = default;

    private void Start()
    {
        GlobalEvent.OnLaunchE += Launch;
    }

    private void OnDestroy()
    {
        GlobalEvent.OnLaunchE -= Launch;
    }

    private void Launch()
    {
        launchingButton.SetActive(false);
        powerangleButton.SetActive(false);
        boostButton.SetActive(true);
    }

    /// <summary>
    /// Chooses the launching mode
    /// </summary>
    /// <param name="index"> simply your index </param>
    public void ChooseLaunchingState(int index)
    {
        // The index is cast without a check; a value matching no case still sets the state and
        // hides the panel, but no arrow is set and no objects are enabled.
        var state = (LaunchingType)index;
        
        launchState.SetLaunchingState(state);
        switch (state)
        {
            case LaunchingType.POWERMETER:
                // The power meter mode uses the fixed arrow, while both angle modes use the moving
                // one.
                launchState.SetArrowState(staticArrow);
                Activate(powerMeterObject);
                break;

            case LaunchingType.ANGLES:
                launchState.SetArrowState(dynamicArrow);
                Activate(angleDirectionObject);
                break;

            case LaunchingType.POWERANGLE:
                launchState.SetArrowState(dynamicArrow);
                Activate(powerAngleObject);
                break;
        }

        uiPanel.SetActive(false);
    }

    /// <summary>
    /// Activates the objects
    /// </summary>
    /// <param name="launchingObjects"> list ng objects </param>
    private void Activate(GameObject[] launchingObjects)
    {
        for (int i = 0; i < launchingObjects.Length; i++)
        {
            launchingObjects[i].SetActive(true);
        }
    }
}
