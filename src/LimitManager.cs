/*
 * Tracks jump charges and their on-screen indicators. Charges start full at upgrade.jumpCharges,
 * with one indicator per charge, and Jump spends one through UseLimit. Points from destroyed walls
 * fill the indicator at index limit, the next empty slot, until they reach pointsToRecharge and
 * restore a charge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// manages limit for the jump ability of the ball
/// </summary>
public class LimitManager : MonoBehaviour
{
    public int MaxLimit = default;
    [HideInInspector] public int limit = default;
    
    public Image indicatorObject;
    public Transform indicatorObjectParent;

    public float regenPoint = 10f;

    private Image[] indicatorObjects;
    private float currentRegenPoint = default;
    public UpgradeData upgrade = default;

    private void Start()
    {
        MaxLimit = upgrade.jumpCharges;
        limit = MaxLimit;
        indicatorObjects = new Image[MaxLimit];
        currentRegenPoint = 0f;

        regenPoint = Singleton<BallData>.Instance.pointsToRecharge;

        // initialize limit images
        for (int i = 0; i < MaxLimit; i++)
        {
            Image indicator = Instantiate(indicatorObject, indicatorObjectParent);
            indicatorObjects[i] = indicator;
        }

        // checker when a gameobject is destroyed
        GlobalEvent.OnWallDestroyedE += Generate;
    }

    private void OnDestroy()
    {
        GlobalEvent.OnWallDestroyedE -= Generate;
    }

    /// <summary>
    /// To use limit, usually used for jumping
    /// </summary>
    public void UseLimit()
    {
        float previousProgress = 0f;
        // Partial progress moves down with the charge: with MaxLimit 3, limit 2 and indicator 2 at
        // 0.4, indicator 2 is cleared, limit becomes 1 and indicator 1 shows 0.4. Callers must
        // keep limit above zero, as Jump does.
        if (limit < MaxLimit)
        {
            previousProgress = indicatorObjects[limit].fillAmount;
            indicatorObjects[limit].fillAmount = 0f;
        }
        limit--;
        indicatorObjects[limit].fillAmount = previousProgress;
    }

    /// <summary>
    /// genearates charge for limit
    /// </summary>
    /// <param name="point"> the point it gives forth </param>
    public void Generate(float point)
    {
        // At full charges, points are ignored. Example with regenPoint 10: walls worth 4, 4 and 4
        // fill 0.4, then 0.8, then reach 12, which adds a charge and resets to zero, dropping the
        // extra 2.
        if (limit < MaxLimit)
        {
            currentRegenPoint += point;
            indicatorObjects[limit].fillAmount = currentRegenPoint / regenPoint * (1f);
            if (currentRegenPoint >= regenPoint)
            {
                IncreaseCurrentLimit();
                currentRegenPoint = 0f;
            }
        }
    }

    /// <summary>
    /// increase the limit
    /// </summary>
    private void IncreaseCurrentLimit()
    {
        limit++;
    }
}
