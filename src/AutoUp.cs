using UnityEngine;

/// <summary>
/// A flying number: rises and grows to full size over a second from TimeStart, then hides.
/// </summary>
public class AutoUp : MonoBehaviour
{
	public float TimeStart;
	
	void Update ()
	{
		TimeStart += Time.deltaTime;
		transform.Translate(new Vector3(0, 50f * Time.deltaTime, 0));
		transform.localScale = Vector3.one * System.Math.Min(1f, 0.1f + 0.9f * TimeStart);
		if (TimeStart >= 1f)
		{
			gameObject.SetActive(false);
		}
	}
}
