// Stand-in for the EZ GUI controls, which cannot be had here: buttons that take a pointer event,
// call their input delegates and, on a tap, the method named in the scene; a scroll list; text.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, DRAG }
	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public interface IUIObject
{
	GameObject gameObject { get; }
}

public interface IEZDragDrop
{
	object Data { get; set; }
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : MonoBehaviour, IUIObject, IEZDragDrop
{
	public enum CONTROL_STATE { NORMAL, ACTIVE, DISABLED }
	public CONTROL_STATE controlState;
	public bool controlIsEnabled = true;
	public object Data { get; set; }
	public float width;
	public float height;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	EZInputDelegate inputDelegate;

	public void SetControlState(CONTROL_STATE state) { controlState = state; }
	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
	public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }

	public void OnInput(ref POINTER_INFO ptr)
	{
		if (controlState == CONTROL_STATE.DISABLED || !controlIsEnabled)
		{
			return;
		}
		ptr.targetObj = this;
		inputDelegate?.Invoke(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null)
		{
			scriptWithMethodToInvoke.Call(methodToInvoke);
		}
	}
}

public class UIScrollList : MonoBehaviour
{
	public float scrollPosition;

	public void ClearList(bool destroy)
	{
		foreach (Transform item in transform.children.ToArray())
		{
			if (destroy)
			{
				Destroy(item.gameObject);
			}
			item.parent = null;
		}
	}

	public void AddItem(GameObject item) { item.transform.parent = transform; }
	public void ScrollListTo(float pos) { scrollPosition = pos; }
	/// <summary>
	/// The position jumps here at once and scrollTime is ignored, whereas EZ GUI scrolls over that
	/// time; index 3 with 5 children gives 0.75.
	/// </summary>
	public void ScrollToItem(int index, float scrollTime) { scrollPosition = index / System.Math.Max(1f, transform.children.Count - 1); }
}

public class UIListItemContainer : MonoBehaviour { }

public class SpriteText : MonoBehaviour
{
	public string Text;
}
