/*
 * Each time the object is enabled, plays an entry motion: the start_anim clip of anim if one is
 * set, otherwise a rotation from start_angle to target_euler_angle. The WeaponController's
 * play_anim flag stays true while the motion runs. OnEnable raises both flags, and Update clears
 * them once the clip has stopped or the rotation is within 5 degrees of the target. OnEnable runs
 * before Update, so weapon_controller is always found before Update reads it.
 */
using UnityEngine;

public class play_animation : MonoBehaviour {
	
	public Vector3 start_angle = Vector3.zero;
	public Vector3 target_euler_angle;
	
	public Animation anim;
	
	private bool play_anim;
	
	private WeaponController weapon_controller;
	
	void OnEnable(){
		play_anim = true;
		
		weapon_controller = GameObject.FindGameObjectWithTag("weapon_controller").GetComponent<WeaponController>();
		weapon_controller.play_anim = true;
		
		if(anim != null){
			anim.CrossFade("start_anim", 0.01f);
		}
		else{
			transform.localEulerAngles = start_angle;
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		if(play_anim){
			if(anim == null){
				// The angles read back from 0 to 360, so each is taken within 180 of the target's.
				Vector3 angles = transform.localEulerAngles;
				angles = target_euler_angle + new Vector3(Mathf.DeltaAngle(target_euler_angle.x, angles.x), Mathf.DeltaAngle(target_euler_angle.y, angles.y), Mathf.DeltaAngle(target_euler_angle.z, angles.z));
				float dis = Vector3.Distance(angles, target_euler_angle);
				
				// Each frame the angles move at 100 degrees per second. Within 5 degrees they snap
				// onto the target and both flags clear.
				if(angles != target_euler_angle && dis > 5){
					transform.localEulerAngles = Vector3.MoveTowards(angles, target_euler_angle, 100 * Time.deltaTime);
				}
				else{
					transform.localEulerAngles = target_euler_angle;
					play_anim = false;
					
					weapon_controller.play_anim = false;
				}
			}
			else{
				// Once the clip is no longer playing, the motion counts as finished.
				if(!anim.IsPlaying("start_anim")){
					play_anim = false;
					weapon_controller.play_anim = false;
				}
			}
		}
	}
}
