/*
 * Currency bar that shows coin and stone counts from ShopData and plays fly-up labels for changes.
 * Start reads both counts with the argument true, while the Refresh methods pass false. The Set
 * methods write only the label text. The fly methods put the fly object back at a fixed spot and
 * small scale and zero its AutoUp timer before activating it, so each call restarts the animation.
 */
using UnityEngine;

public class MoneyBar : MonoBehaviour
{
	public SpriteText StoneNum;
	public SpriteText CoinNum;
	//石头数量飞起来
    public GameObject stoneNumFly;
    public GameObject coinNumFly;
    string coinString;
    string stoneString;

	void Start()
    {
        CoinNum.Text = ShopData.Instance.GetCoin(true).ToString();
        StoneNum.Text = ShopData.Instance.GetStone(true).ToString();
	}

    /// <summary>
    /// 普通刷新金币数量
    /// </summary>
    public void RefreshCoinNum()
    {
        CoinNum.Text = ShopData.Instance.GetCoin(false).ToString();
    }

    /// <summary>
    /// 普通刷新宝石数量
    /// </summary>
    public void RefreshStoneNum()
    {
        StoneNum.Text = ShopData.Instance.GetStone(false).ToString();
    }

    /// <summary>
    /// 金币数量飞起
    /// </summary>
    /// <param name="coin_num">Coin_num.</param>
    public void ShowCoinNumFly(int coin_num)
    {
        string tmp = string.Empty;
        // Positive amounts get an explicit plus sign, while zero and negatives use plain ToString:
        // 5 gives "+5", -3 gives "-3", 0 gives "0".
        if (coin_num > 0)
        {
            tmp = "+" + coin_num.ToString();
        }
        else
        {
            tmp = coin_num.ToString();
        }
        // Position and scale are reset on every call so a running fly-up starts over from the same
        // point.
        coinNumFly.transform.localPosition = new Vector3(-50.0f, -55.0f, -1.0f);
        coinNumFly.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // Zeroing TimeStart resets the AutoUp timer for the new run.
        coinNumFly.GetComponent<AutoUp>().TimeStart = 0.0f;
        coinNumFly.GetComponent<SpriteText>().Text = tmp;
        coinNumFly.SetActive(true);
    }

    /// <summary>
    /// 宝石数量飞起
    /// </summary>
    /// <param name="stone_num">Stone_num.</param>
    public void ShowStoneNumFly(int stone_num)
    {
        string tmp = string.Empty;
        if (stone_num > 0)
        {
            tmp = "+" + stone_num.ToString();
        }
        else
        {
            tmp = stone_num.ToString();
        }
        // Same layout and reset as the coin version, applied to the stone label.
        stoneNumFly.transform.localPosition = new Vector3(-50.0f, -55.0f, -1.0f);
		stoneNumFly.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        stoneNumFly.GetComponent<AutoUp>().TimeStart = 0.0f;
        stoneNumFly.GetComponent<SpriteText>().Text = tmp;
        stoneNumFly.SetActive(true);
    }

	/// <summary>
	/// Only the label changes here, and ShopData's stored amount is left untouched.
	/// </summary>
	public void SetCoinNum(string num)
	{
		CoinNum.Text = num;
	}

	public void SetStoneNum(string num)
	{
		StoneNum.Text = num;
	}
	
}
