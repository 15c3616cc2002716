using UnityEngine;

/// <summary>
/// The player model shown in the shop.
/// </summary>
public class ShowPlayerManage : MonoBehaviour
{
	public GameObject PlayerModel;
	
	public void SetPlayerVisible(bool v)
	{
		PlayerModel.SetActive(v);
	}
}
