/*
 * Drives the gate and floor selection screen. Start fills the scroll list with two gate entries
 * carrying 1-based gate numbers; tapping one stores it in PlayerPrefs "Scene", shows the floor
 * view and calls FloorBind. FloorBind enables the unlocked floor buttons of that gate. Tapping a
 * floor stores its number in "Gate" and starts the fight. Skill upgrade calls are passed on to the
 * ControllerSkill on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControllerChallege : MonoBehaviour 
{
	public ClickOnMe ClickEvent;
	public GameObject BackLoading;
	public GameObject ChallegeItem;
	public UIScrollList ChallegeList;
	public GameObject[] floors;
	public GameObject effect;
	/// <summary>
	/// Localization keys for the gate names; Start reads only the first two.
	/// </summary>
	public static string[] MapNames = {"BIG_LEVEL_1", "BIG_LEVEL_2", "BIG_LEVEL_3", "BIG_LEVEL_4"};
	
	public void TipUpgradeNo()
	{
		GetComponent<ControllerSkill>().TipUpgradeNo();
	}
	
	public void UpgradeSkill()
	{
		GetComponent<ControllerSkill>().UpgradeSkill();
	}
	
	void Start()
	{
		ChallegeList.ClearList(true);
		for (int i=0; i < 2; i++)
		{
			GameObject container = new GameObject("BtnContainer");
			container.AddComponent("UIListItemContainer");
			GameObject g = (GameObject)Object.Instantiate(ChallegeItem, Vector3.zero, Quaternion.identity);
			ChallegeData itemPrefabScript = g.GetComponent<ChallegeData>();
	        itemPrefabScript.CName.Text = Language.Get(MapNames[i]);
	        itemPrefabScript.textHandler.SetOneTextIndex(MapNames[i]);
			// Gate numbers are 1-based, so entry 0 is gate 1. Both the go button and the entry's
			// image carry the number, and both call RequestGate.
			itemPrefabScript.BtnGo.Data = i+1;
			itemPrefabScript.Img[i].gameObject.SetActive(true);
			itemPrefabScript.Img[i].Data = i + 1;
            // Gate 1 shows its "new" marker and no lock while fewer than 10 of its floors are
            // unlocked.
            if (i == 0 && ShopData.Instance.GetUnlockFloorByGateID(1).Count < 10)
            {
                itemPrefabScript.ImgLock.gameObject.SetActive(false);
                itemPrefabScript.ImgNew.gameObject.SetActive(true);
            }
            if (i == 1)
            {
                // Gate 2 counts as reached once any of its floors is unlocked; scroll2 then makes
                // WaitBuyList scroll to this entry.
                if (ShopData.Instance.GetUnlockFloorByGateID(2).Count >= 1)
	            {
	            	itemPrefabScript.ImgLock.gameObject.SetActive(false);
                    itemPrefabScript.ImgNew.gameObject.SetActive(true);scroll2 = true;
	            }
	            else
	            {
	            	itemPrefabScript.ImgNew.gameObject.SetActive(false);
	            	itemPrefabScript.ImgLock.gameObject.SetActive(false);
	            }  
            }
            if (i > 1)
            {
            	itemPrefabScript.BtnGo.gameObject.SetActive(false);
            	itemPrefabScript.ComingSoon.gameObject.SetActive(true);
            }
            else
            {
				itemPrefabScript.Img[i].AddInputDelegate(this.RequestGate);
				itemPrefabScript.BtnGo.AddInputDelegate(this.RequestGate);
            }
			
			g.transform.parent = container.transform;
			ChallegeList.AddItem(container);
		}
		
		// One second after the list is built, it scrolls either to gate 2 or to near the top.
		StartCoroutine(WaitBuyList(1f));
	}
	
    bool scroll2;
	IEnumerator WaitBuyList(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
        if (scroll2)
        {
            ChallegeList.ScrollToItem(1,0.2f);
        }
        else
        {
		    ChallegeList.ScrollListTo(0.005f);
        }
	}
	
	void RequestGate (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
			ShopInit.Instance.SoundTap.Play();
			ClickEvent.ShowFloor();
			// Data holds the 1-based gate number set in Start.
			int value = (int)((IEZDragDrop)ptr.targetObj).Data;
			PlayerPrefs.SetInt("Scene", value);
			FloorBind(false);
		}	    
	}
	
	public void FloorBind (bool set)
	{
		int gate = PlayerPrefs.GetInt("Scene");
		List<int> unlockFloor = ShopData.Instance.GetUnlockFloorByGateID(gate);
		// A gate with nothing unlocked opens its first floor only if it is gate 1 or the previous
		// gate has all 10 floors unlocked. For example, with 7 floors open in gate 1, gate 2 stays
		// empty, every floor button ends disabled and the effect is hidden.
		if (unlockFloor.Count == 0)
		{
			if (gate == 1 || (gate > 1 && ShopData.Instance.GetUnlockFloorByGateID(gate - 1).Count == 10))
			{
				ShopData.Instance.OpenFirstFloor(gate);
			}
			unlockFloor = ShopData.Instance.GetUnlockFloorByGateID(gate);
		}
		
		UIButton fButton = null;
		int newFloor = 0;UIButton newFloorButton = null;
		int maxGate = ShopData.Instance.GetMaxGate();
		// Floor buttons are numbered i+1 in array order, with unlocked ones enabled. newFloor ends
		// as the last unlocked button in that order; it is passed to LoadGoodItem and may receive
		// the effect.
		for (int i = 0; i < floors.Length; i++)
		{
			fButton = floors[i].GetComponent<UIButton>();
			fButton.Data = i + 1;
			
			if (unlockFloor.Contains(i + 1))
			{
				fButton.controlIsEnabled = true;
				// Removed first, so that repeated calls leave one RequestFloor per tap.
				fButton.RemoveInputDelegate(this.RequestFloor);
				fButton.AddInputDelegate(this.RequestFloor);
				
				fButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				newFloor = i + 1;newFloorButton = fButton;
			}
			else
			{
				fButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				fButton.controlIsEnabled = false;
			}
		}
		if (newFloor > 0 && newFloorButton != null)
		{
			
			ControllerFloor cf = GetComponent<ControllerFloor>();
			cf.LoadGoodItem(gate,newFloor);
			
			// The effect is hidden when gate 1's newest floor is 10 and the max exceeds 10, or
			// when the max is 20. Otherwise it is parented to the newest floor at local z -1.
			if ((newFloor == 10 && maxGate > 10 && gate==1) || (maxGate == 20))
			{
				effect.SetActive(false);
			}
			else
			{
				effect.transform.parent = newFloorButton.transform;
				effect.transform.localPosition = new Vector3(0,0, -1);
				effect.SetActive(true);
			}
		} 
		else
		{
			effect.SetActive(false);
		}
	}
	
	void RequestFloor(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
			// "Gate" stores the floor number while "Scene" holds the gate;
			// ControlManager.FirstGateTutorial reads both.
			PlayerPrefs.SetInt("Gate", (int)((IEZDragDrop)ptr.targetObj).Data);GameGlobal.GoFight();
		} 
	}
}
