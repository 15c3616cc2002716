/*
 * Fills the achievement scroll list from ShopData once at start. Each achievement gets a prefab
 * copy with its name, target, counts and points, shows its got-it marker only when IsGotIt is 1,
 * and is wrapped in a list container before being added.
 */
using UnityEngine;

public class ControllerAchievementList : MonoBehaviour
{
	public GameObject itemPrefab;
	public UIScrollList list;
    void Start()
    {
    		list.ClearList(true);
			foreach (AchievementData p in ShopData.Instance.GetAchievementList())
			{
				GameObject container = new GameObject("BtnContainer");
				container.AddComponent("UIListItemContainer");
				
				GameObject g = (GameObject)Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
				AchievementItem ach = g.GetComponent<AchievementItem>();
				ach.TxtName.Text = p.Name;
				ach.Target.Text = p.Target;
				ach.TargetCount.Text = p.TargetCount.ToString();
				ach.Points.Text = p.Points.ToString();
				ach.NowCount.Text = p.NowCount.ToString();
				if (p.IsGotIt == 1)
				{
					ach.IsGotIt.SetActive(true);
				}
				else
				{
					ach.IsGotIt.SetActive(false);
				}
				g.SetActive(true);
				
				g.transform.parent = container.transform;
				list.AddItem(container);
			}
    }
}
