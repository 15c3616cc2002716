/*
 * Keeps the most recently awakened ShopInit in Instance, which gives access to SoundTap.
 */
using UnityEngine;

public class ShopInit : MonoBehaviour
{
	public static ShopInit Instance;
	public AudioSource SoundTap;
	
	void Awake ()
	{
		Instance = this;
	}
}
