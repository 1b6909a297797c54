using UnityEngine;

public class Share_Animation_Button_Text : MonoBehaviour
{
    /// <summary>
    /// This index into the string table can be changed per instance.
    /// </summary>
    public int stringIndex = 41060;
    
    void Start()
    {
        GetComponent<UILabel>().text = Manager.Get_String_Index(stringIndex);
    }
}
