using UnityEngine;
using System.Collections;

public class Heli : MonoBehaviour {

	bool Hover_Forward;
	bool Hover_Backward;
	bool Check;

	// Use this for initialization
	void Start () {	

		Check = true;
		
		Hover_Forward = true;	// initially heli will hover in forward direction

		Hover_Backward = false;	// so heli will not hover in backward direction

		StartCoroutine(Change_Hovering());

	}
	
	// Update is called once per frame
	void Update () {

		// just moving the heli in the directions according to the conditions

		if(Hover_Forward){
			
			// Moves 0.2 units per second along local left, so each 3 second leg drifts about 0.6
			// units.
			gameObject.transform.Translate(Vector3.left * Time.deltaTime * 0.2f);
		}
		else if(Hover_Backward){
			
			gameObject.transform.Translate(Vector3.right * Time.deltaTime * 0.2f);
		}
	}

	IEnumerator Change_Hovering(){

		yield return new WaitForSeconds(3);	// wait for 3 seconds and then do the following operations

		if(Hover_Forward){			// if hover is forward

			Hover_Forward = false;	// then set forward hover to false

			// Check stores the next direction, because both hover flags stay false through the
			// pause.
			Check = false;

		}else if(Hover_Backward){	// if hover is backward

			Hover_Backward = false; //  then set backward hover to false

			Check = true;

		}

		// Until Call_CH runs, neither flag is set, so Update holds the heli still.
		Invoke("Call_CH",0.5f);	// wait for 0.5 seconds and then make a call to Call_CH which calls for next Coroutine

	}

	void Call_CH(){

		if(!Check){

			Hover_Backward = true;


		}else if(Check){

			Hover_Forward = true;
		}

		StartCoroutine(Change_Hovering());

	}
}
