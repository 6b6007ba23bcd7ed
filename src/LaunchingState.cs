/*
 * Asset holding the current launch type, arrow transform and power multiplier, each changed
 * through its setter. Setting the arrow also resets powerMult to 1, so any multiplier set before
 * it is lost.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Scriptable Object/Launching State")]
public class LaunchingState : ScriptableObject
{
    public LaunchingType launchingState;
    [HideInInspector]
    public Transform arrowState;

    public float powerMult = 1f;

    public void SetPowerMult(float value){
        powerMult = value;
    }
    
    public void SetArrowState(Transform value){
        arrowState = value;
        SetPowerMult(1f);
    }

    public void SetLaunchingState(LaunchingType value){
        launchingState = value;
    }
}
