using UnityEngine;

/// <summary>
/// The gun overheats after ShootTime seconds of shooting and cannot shoot for CoolTime seconds.
/// </summary>
public class GunCD : MonoBehaviour
{
	public bool IsCanShoot = true;
	public bool IsShooting;
	public float ShootTime;
	public float CoolTime;
	private float heat;
	
	void Update ()
	{
		if (IsShooting)
		{
			heat += Time.deltaTime;
			if (heat >= ShootTime)
			{
				IsCanShoot = false; IsShooting = false;
				heat = CoolTime;
			}
		}
		else if (!IsCanShoot)
		{
			heat -= Time.deltaTime;
			if (heat <= 0)
			{
				ResetGunCd();
			}
		}
	}
	
	public void ResetGunCd()
	{
		IsCanShoot = true; IsShooting = false;
		heat = 0;
	}
}
