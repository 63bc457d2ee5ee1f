/*
 * Cycles the WeaponController's current weapon with the scroll wheel, wrapping at both ends, and
 * caches the index for OnGUI, which draws nothing.
 */
using UnityEngine;

public class TankHUD : MonoBehaviour {
	private int currentWeapon;
	private WeaponController weaponManager;
	
	// Use this for initialization
	void Start () {
		weaponManager = GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!weaponManager)
			return;
		
		//Scroll Wheel
		if( Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			// With three weapons, scrolling down from 0 gives -1, which wraps to 2; scrolling up
			// from 2 gives 3, which wraps to 0.
			weaponManager.CurrentWeapon--;
			if(weaponManager.CurrentWeapon < 0)
				weaponManager.CurrentWeapon = weaponManager.WeaponLists.Length-1;
		}
		
		if( Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			weaponManager.CurrentWeapon++;
			if(weaponManager.CurrentWeapon >= weaponManager.WeaponLists.Length)
				weaponManager.CurrentWeapon = 0;		
		}
		currentWeapon = weaponManager.CurrentWeapon;
	
	}
	
	void OnGUI() {
		if( !weaponManager || currentWeapon > weaponManager.WeaponLists.Length)
			return;
	}



}
