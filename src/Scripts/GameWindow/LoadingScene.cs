/*
 * Fades in, waits 2.3 seconds of scaled time, then switches to the Main scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {
	
	private IEnumerator Start() {	
		Manager.Get_Scene_Manager().FadeIn();
		yield return new WaitForSeconds( 2.3f );
		Manager.Get_Scene_Manager().ChangeScene("Main");
		
	}
}
