/*
 * Losing panel that charges gems for a revive or sends the player back. Start prices the revive
 * from the global revive count. ClickRevive asks ShopData to consume that many stones. On success
 * it shows the new balance, puts the player into the revive state that matches the held weapon
 * flag, and destroys the panel. On failure it shows the buy-more tip.
 */
using UnityEngine;

public class LosingManager : MonoBehaviour 
{
	public SpriteText gemNum;

	private int reviveGemNum;

	void Start()
	{
		//第几次复活计算出价格
		reviveGemNum = (GameGlobal.REVIVE_NUM + 1) * 2;

		gemNum.Text = "x  " + reviveGemNum.ToString();
	}

	void ClickGiveUp()
	{
		// End-of-level is reported before the give-up event, then GameGlobal.ReturnGate leaves the
		// level.
		AnalyticsEventHandler.Instance.EndLevel();
		AnalyticsEventHandler.Instance.GiveUp();
		GameGlobal.ReturnGate();
	}

	void ClickRevive()
	{
        int new_stone_num;
        // The new balance comes back through new_stone_num, and the display uses it only when
        // consumption succeeds.
        if (ShopData.Instance.ConsumeStone(reviveGemNum, out new_stone_num, false))
        {
			//更新下拥有的石头数
            SceneManager.Instance().diamandValue.Text = new_stone_num.ToString();

			// Flags are checked in order, HANDSWORD then HANDLONG, and anything else gets the
			// third revive state.
			if (PlayerLogicManager.Instance().HANDSWORD)
			{
				PlayerLogicManager.Instance().ChangeState(PlayerLogicManager.LState.STATE_REVIVE, PlayerLogicManager.LAction.ACTION_REVIVE);
				Destroy(this.gameObject);
			}
			else if (PlayerLogicManager.Instance().HANDLONG)
			{
				PlayerLogicManager.Instance().ChangeState(PlayerLogicManager.LState.STATE_REVIVE_L, PlayerLogicManager.LAction.ACTION_REVIVE);
				Destroy(this.gameObject);
			}
			else 
			{
				PlayerLogicManager.Instance().ChangeState(PlayerLogicManager.LState.STATE_REVIVE_D, PlayerLogicManager.LAction.ACTION_REVIVE);
				Destroy(this.gameObject);
			}
		}
		else
		{
			//购买不足提示界面出现
			SceneManager.Instance().BuyMoreTip.SetActive(true);
		}

		// record revive event
		AnalyticsEventHandler.Instance.Revive();

		// These lines run after either branch, and the raised REVIVE_NUM sets the price Start
		// computes next time.
		GameGlobal.isPlayerDied = false;
		GameGlobal.REVIVE_NUM++;
	}
}
