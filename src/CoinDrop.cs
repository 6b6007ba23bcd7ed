/*
 * Credits coins for the DestroyableEnvironment on this object: DropCoin adds coinDropAmount plus
 * an upgrade bonus to both the CurrencyManager and UIManager totals and then shows the coin
 * animation.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class CoinDrop : MonoBehaviour
{
    public bool dropCoin = true;
    public float coinDropAmount = 10f;
    public UpgradeData upgrade;

    DestroyableEnvironment obstacle;

    public GameObject coinDropAnim;

    // Use this for initialization
    void Start()
    {
        obstacle = GetComponent<DestroyableEnvironment>();
    }


    public void DropCoin()
    {
        if (dropCoin)
        {
            float coinsObtained = 0;
            // Gold miners add goldMiner and all other types add extortion; e.g. 10 plus goldMiner
            // 5 credits 15.
            if (obstacle.type == ObstacleTypes.GOLDMINER)
                coinsObtained = coinDropAmount + upgrade.goldMiner;
            else
                coinsObtained = coinDropAmount + upgrade.extortion;
            Singleton<CurrencyManager>.Instance.coin += coinsObtained;
            Singleton<UIManager>.Instance.coin += coinsObtained;
            coinDropAnim.SetActive(true);
        }
    }
}
