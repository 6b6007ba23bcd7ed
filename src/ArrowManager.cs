/*
 * Swings the arrow between its starting rotation and 30 degrees on z, one second each way, until a
 * launch is raised. Killing the tween leaves the arrow at whatever angle it had reached.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// this script manages the arrow direction
/// </summary>
public class ArrowManager : MonoBehaviour
{
    private Tween currentTween;

    private void Start()
    {
        RandomRotate();
        GlobalEvent.OnLaunchE += StopRotate;
    }

    private void OnDestroy()
    {
        GlobalEvent.OnLaunchE -= StopRotate;
    }
    
    /// <summary>
    /// rotate the arrow directioon back and forth in loop
    /// </summary>
    private void RandomRotate()
    {
        currentTween = transform.DORotate(new Vector3(0,0,30),1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuint);
    }

    /// <summary>
    /// stops the rotation of the arrow
    /// </summary>
    public void StopRotate()
    {
        if (currentTween != null)
            currentTween.Kill();
    }
}
