/*
 * Keeps the camera still until a launch is raised, then places it every frame 10 units ahead of
 * the followed object on x and level with it on y, keeping its own z.
 */
using UnityEngine;

/// <summary>
/// manages camera manipulation
/// </summary>
public class CameraManager : MonoBehaviour
{
    public Transform objectToFollow = default;
    public bool follow = default;
    private BallManager ball;

    private void Start()
    {
        GlobalEvent.OnLaunchE += Launch;
        ball = objectToFollow.GetComponent<BallManager>();
    }

    private void OnDestroy()
    {
        GlobalEvent.OnLaunchE -= Launch;
    }

    private void Update()
    {
        if (follow)
        {
            float newY = objectToFollow.position.y;
            transform.position = new Vector3(objectToFollow.position.x + 10, newY, transform.position.z);
        }
    }

    /// <summary>
    /// set to start following the object
    /// </summary>
    private void Launch()
    {
        follow = true;
    }
}
