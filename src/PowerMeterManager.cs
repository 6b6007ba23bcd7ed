/*
 * Runs a looping power meter and stops it on the global launch event, passing the fill level at
 * that moment to the launching state and hiding the meter a second later.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerMeterManager : MonoBehaviour
{
    public Image powerMeterImg;
    public LaunchingState launchingState;
    public RectTransform powerBarLine;
    Tween currentTween, barLineTween;

    void Start()
    {
        startAnim();
        GlobalEvent.OnLaunchE += Launch;
    }
    private void OnDestroy()
    {
        GlobalEvent.OnLaunchE -= Launch;
    }
    public void startAnim()
    {
        // Yoyo with -1 loops sweeps the fill to 1 and back endlessly, 0.7 seconds each way, until
        // Launch kills the tween.
        currentTween = powerMeterImg.DOFillAmount(1, 0.7f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InCirc);
        barLineTween = powerBarLine.DOAnchorPosX(0, 0.7f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InCirc);
    }
    public void Launch()
    {
        if(currentTween != null) currentTween.Kill();
        if(barLineTween != null) barLineTween.Kill();
        launchingState.SetPowerMult(powerMeterImg.fillAmount);
        StartCoroutine(delayDeactivate());
    }

    IEnumerator delayDeactivate()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
