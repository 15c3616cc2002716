using UnityEngine;

/// <summary>
/// The fight scene: the gem count, the buy-more tip, and the tutorial pad set up at the start.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public SpriteText diamandValue;
	public GameObject BuyMoreTip;
	
	private static SceneManager _instance = null;
	
	public static SceneManager Instance ()
	{
		if (_instance == null) { _instance = GameObject.FindWithTag ("SceneManager").GetComponent<SceneManager>(); }
		return _instance;
	}
	
	void OnDestroy() { _instance = null; }
	
	void Start ()
	{
		ControlManager.Instance().ShowPad();
	}
}
