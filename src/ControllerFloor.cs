using UnityEngine;

/// <summary>
/// Shows the item a floor gives: Data/GoodItem.txt has a line of ten comma-separated names a stage.
/// </summary>
public class ControllerFloor : MonoBehaviour
{
	public SpriteText GoodItem;
	
	public void LoadGoodItem(int gate, int floor)
	{
		string[] stages = ((TextAsset)Resources.Load("Data/GoodItem")).text.Trim().Split('\n');
		GoodItem.Text = stages[gate - 1].Trim().Split(',')[floor - 1];
	}
}
