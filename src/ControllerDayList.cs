/*
 * Shows a daily login reward strip when the player returns on the day after the last recorded
 * login. IsToDay keeps a streak in PlayerPrefs under "daycount" and "loginday", a short date
 * string, and sets today. Start then scales the reward panel to the screen ratio, hides the player
 * model and builds eight day items, marking the current day.
 */
using UnityEngine;

public class ControllerDayList : MonoBehaviour
{
    public GameObject itemPrefab;
    public UIScrollList list;
    public int today;
    public GameObject DayGive;
    void Start()
    {
        if (!IsToDay())
        {
            DayGive.SetActive(false);
        }
        else
        {
            DayGive.SetActive(true);
            // Screen ratios not listed keep the panel's existing scale.
            UIUtils.ScreenRatio screenRatio = UIUtils.GetScreenRatioIndex();
            if (screenRatio == UIUtils.ScreenRatio.SIXTEEN_NINE)
            {
                DayGive.transform.localScale = Vector3.one;
            }
            else if (screenRatio == UIUtils.ScreenRatio.FOUR_THREE)
            {
                DayGive.transform.localScale = new Vector3(0.75f,0.75f,1f);
            }
            else if (screenRatio == UIUtils.ScreenRatio.FIVE_THREE)
            {
                DayGive.transform.localScale = new Vector3(0.95f,0.95f,1f);
            }
            else if (screenRatio == UIUtils.ScreenRatio.THREE_TWO)
            {
                DayGive.transform.localScale = new Vector3(0.85f,0.85f,1f);
            }
            
	    		GameObject.FindWithTag("ShowPlayerMgr").GetComponent<ShowPlayerManage>().SetPlayerVisible(false);
	            list.ClearList(true);
	            int index = 1;
	            // Day textures load from Others/Texture/Day/1 to 8. Streaks past 8 keep marking
	            // the eighth item; for example, today 12 marks item 8.
	            for (int i = 1; i <= 8;i++)
	            {
	                GameObject container = new GameObject("BtnContainer");
	                container.AddComponent("UIListItemContainer");
	                GameObject g = (GameObject)Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
	                g.renderer.material.mainTexture = Resources.Load("Others/Texture/Day/" + i) as Texture;
	                if (today == i || (today > 8 && i == 8))
	                {
	                	g.transform.GetChild(0).gameObject.SetActive(true);
	                    index = i;
	                }
	                g.transform.parent = container.transform;
	                list.AddItem(container);
	            }
	            // When the marked day is 6, 7 or 8, the list is scrolled to its end.
	            if (index > 5)
	            {
	            	list.ScrollListTo(1f);
	            }
        }
    }
    
    /// <summary>
    /// Returns true only when the saved login day is yesterday, raising the streak by one; for
    /// example, a saved count of 3 becomes 4. A second visit the same day returns false with no
    /// change, and a gap resets the streak to 1 and returns false. On the very first run the count
    /// starts at 0 with today's date, so the same-day branch returns false.
    /// </summary>
    bool IsToDay()
    {
    	string nowDayText = System.DateTime.Today.ToShortDateString();
    	if (!PlayerPrefs.HasKey("daycount"))
    	{
    		PlayerPrefs.SetInt("daycount",0);
    		PlayerPrefs.SetString("loginday",nowDayText);
    	}
    	today = PlayerPrefs.GetInt("daycount");
        if (System.DateTime.Parse(nowDayText).AddDays(-1).ToShortDateString() == PlayerPrefs.GetString("loginday"))
        {
        	today++;
        	PlayerPrefs.SetInt("daycount",today);
        	PlayerPrefs.SetString("loginday",nowDayText);
        	return true;
        }
    	else if (System.DateTime.Parse(nowDayText).ToShortDateString() == PlayerPrefs.GetString("loginday"))
        {
        	PlayerPrefs.SetString("loginday",nowDayText);
        	return false;
        }
        else
        {
        	PlayerPrefs.SetInt("daycount",1);
        	PlayerPrefs.SetString("loginday",nowDayText);
        	return false;
        }
    }
}
