using UnityEngine;

/// <summary>
/// One row of the stage list; Img holds one picture a stage.
/// </summary>
public class ChallegeData : MonoBehaviour
{
	public SpriteText CName;
	public TextHandler textHandler;
	public UIButton BtnGo;
	public UIButton[] Img;
	public GameObject ImgLock; public GameObject ImgNew; public GameObject ComingSoon;
}
