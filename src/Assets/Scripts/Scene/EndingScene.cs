/*
 * Restarts the boss music on entry and provides actions to open the Shop scene and to show or
 * close a code window.
 */
using UnityEngine;

public class EndingScene : MonoBehaviour
{
	public GameObject CodeWindow;
	public GameObject TextCode;

	public EndingScene ()
	{

	}

	void Start ()
	{

		Manager.Get_Audio_Manager ().Stop_BGM ();
		Manager.Get_Audio_Manager ().Play_BGM ("bgm_boss");
	}

	public void MoveToShop ()
	{
		Manager.Get_Scene_Manager ().ChangeScene ("Shop");
	}

	public void CheckCode ()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese) {
				// Random.Range with ints yields 1 to 3, so the string index is 42110, 42120 or
				// 42130; on other system languages the window stays closed.
				int iStringIndex = 42100 + UnityEngine.Random.Range (1, 4) * 10;

				Jalteren_UILabel MainText = TextCode.GetComponent<Jalteren_UILabel> ();
				MainText.text = Manager.Get_String_Index (iStringIndex);
				CodeWindow.SetActive (true);
		}
	



	}

	public void CloseWindow ()
	{
		CodeWindow.SetActive (false);
	}



}
