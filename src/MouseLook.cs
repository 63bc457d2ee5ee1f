/*
 * Rotates the camera from touch drags on Android, in two phases. Until the yaw comes within 5 of
 * its target, Update eases yaw and pitch toward the targets; after that, each moved touch outside
 * the fire and weapon-change buttons adds scaled drag plus a small smoothed noise to the targets,
 * and the rotation follows them. Start overwrites sensitivity, the temp targets and the limits, so
 * inspector values for these are replaced. It needs an object tagged ingamegui with an InGameGUI
 * component at start.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public float sensitivityX = 15;
	public float sensitivityY = 15;
	
	public float minimumX = 360;
	public float maximumX = -360;
	
	public float rotationXtemp = 272;
	public float rotationYtemp = -10;
	
	public float noiseX =0.1f;
	public float noiseY =0.1f;
	private float noisedeltaX =0;
	private float noisedeltaY =0;
	
	bool flag_ignore_limit=false;
	private InGameGUI gui_script;

	private float x_max_limit;
	private float x_min_limit;
	
	private float y_min_limit;
	private float y_max_limit;
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	public float minimumY = 0;
	public float maximumY = 0;
	
	private float rotationY = 0F;
	public float rotationX = 0F;
	
	private Camera cam;
	
	public GUITexture fire_btn;
	public GUITexture weapon_change_btn;
	
	void Start ()
	{
		
		flag_ignore_limit =false;
		
		noisedeltaX =0f;
		noisedeltaY =0f;
		
			rotationXtemp =0f;
			rotationYtemp =0f;

			x_min_limit = -10000f;
			x_max_limit =  10000f;

			y_min_limit = -360f;
			y_max_limit =  360f;
			
			sensitivityX = 0.5f;
			sensitivityY = 0.4f;
		
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
	}
	void Update() {
		if(!flag_ignore_limit){
			
			// Each frame closes a third of the gap, scaled by timeScale; from 0 toward 90 the yaw
			// goes 30, 50, 63.3, and a timeScale of 0 freezes it.
			rotationX +=(rotationXtemp - rotationX)/3*Time.timeScale;
			rotationY +=(rotationYtemp - rotationY)/3*Time.timeScale;
			// With minimumY and maximumY both left at 0, pitch stays at 0.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY); 
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(rotationY,rotationX,0)), 20 * Time.deltaTime);

			//condition for checking initial transition to get rid of it.
			if(Mathf.Abs(rotationX - rotationXtemp) <=5)
				flag_ignore_limit =true;
			
		}else{
			
		if(Application.platform ==  RuntimePlatform.Android)
		{
				int i =0 ;
			
				if (Input.touchCount > 0)
				{
				print("Touch");
				foreach (Touch touch in Input.touches) 
				{
					if(touch.phase == TouchPhase.Moved 
						&& !fire_btn.HitTest(touch.position)
						&& !weapon_change_btn.HitTest(touch.position))
					{
					if(axes == RotationAxes.MouseXAndY)
					{
						// Noise moves a hundredth of the way toward cos(time) times a value from
						// -2 to 1.8 times noiseX, so the jitter stays small and changes slowly.
						noisedeltaX += (Mathf.Cos(Time.time) * Random.Range(-10,10)/5 * noiseX - noisedeltaX)/100*Time.timeScale;
						noisedeltaY += (Mathf.Sin(Time.time) * Random.Range(-10,10)/5 * noiseY - noisedeltaY)/100*Time.timeScale;
						rotationXtemp += touch.deltaPosition.x * sensitivityX+noisedeltaX;
						rotationYtemp += touch.deltaPosition.y * sensitivityY+noisedeltaY;
						
						rotationX +=(rotationXtemp - rotationX)/3*Time.timeScale;
						rotationY +=(rotationYtemp - rotationY)/3*Time.timeScale;
						rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
						// Pitch is negated here, unlike in the first phase, so an upward drag
						// tilts the view up.
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(-rotationY,rotationX,0), 3 * Time.deltaTime);
		
					}
					}
				}
			}
			
			
			// Only the pitch target is bounded, to plus or minus 360; the yaw target is not
			// clamped.
			if(rotationYtemp > y_max_limit)
			{
				rotationYtemp = y_max_limit;
			}
			else if(rotationYtemp < y_min_limit)
			{
				rotationYtemp = y_min_limit;
			}
		}
		}
		
	}
	
}
