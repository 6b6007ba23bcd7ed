/*
 * Asset storing the ball's power and maximum speed, plus an inspector-hidden isPassingSpawnArea
 * flag that is changed through IsPassingSpawnArea.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Scriptable Object/Ball Pos")]
public class BallStates : ScriptableObject
{
    public float power = 1000;
    public float maximumSpeed = 100;

    [HideInInspector]
    public bool isPassingSpawnArea;

    public void IsPassingSpawnArea(bool value)
    {
        isPassingSpawnArea = value;
    }
}
