/*
 * A static instance whose UpdateAllDisplays rebuilds the custom texture list through
 * CustomTextureList's instance.
 */
using UnityEngine;

public class WeaponTextureController : MonoBehaviour
{
	public static WeaponTextureController instance;

	void Awake ()
	{
		instance = this;
	}
	
	public void UpdateAllDisplays ()
	{
		CustomTextureList.instance.GetList();
	}
}
