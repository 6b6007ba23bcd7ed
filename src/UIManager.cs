/*
 * Resets this run's coin count at Start; every frame, writes that count and the currency manager's
 * total to two texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    public Text currentCoin, coinGet;
    public float coin;
    void Start()
    {
        coin = 0 ;
    }
    private void Update()
    {
        currentCoin.text = Singleton<CurrencyManager>.Instance.coin.ToString();
        coinGet.text = coin.ToString();
    }


}
