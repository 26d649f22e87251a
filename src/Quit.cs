/*
 * Treats Escape as a double press. The first press opens a 0.2-second window, and a second press
 * inside it calls EasySDK.CallExit.
 */
using UnityEngine;
using System.Collections;

public class Quit : MonoBehaviour {

	private bool isCanQuit;

	void Start () {
		isCanQuit=true;
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){

			if(!isCanQuit){
				EasySDK.CallExit();
				print("quit!");
				}
			else if(isCanQuit){
					isCanQuit=false;				
					StartCoroutine("quit");
				}
				
		}
	}

	IEnumerator quit(){
		// Game-time wait, so it stalls while timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		isCanQuit=true;
	}
}
