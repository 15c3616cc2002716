/*
 * Opens the floor panel; ShowFloor only activates the assigned FloorPanel.
 */
using UnityEngine;

public class ClickOnMe : MonoBehaviour
{
	public GameObject FloorPanel;
	
	public void ShowFloor()
	{
		FloorPanel.SetActive(true);
	}
}
