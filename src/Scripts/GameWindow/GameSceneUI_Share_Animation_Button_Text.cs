using UnityEngine;

public class GameSceneUI_Share_Animation_Button_Text : MonoBehaviour 
{
    public int stringIndex = 41060;
	void Start () 
    {
        UILabel tempLabel = GetComponent<UILabel>();
        tempLabel.text = Manager.Get_String_Index(stringIndex);
	}
	
}
