using UnityEngine;
using System.Collections;

public class TypingLabel : MonoBehaviour
{
    public UILabel label;
    public int     stringIndex;
    public GameObject touchImage;
    public GameObject collider;

    string context;
    int contextLen;
    int writePosition = 1;

    // Use this for initialization
    void Start() 
    {
        context = Manager.Get_String_Index(stringIndex);
        contextLen = context.Length;
        StartCoroutine("Typing");
	}

    IEnumerator Typing()
    {
        yield return new WaitForSeconds(2.0f);

        while(writePosition < contextLen)
        {
            if(context[writePosition] == ' ')
            {
                writePosition++;
            }
            else
            {
                Manager.Get_Audio_Manager().Play_SFX("effect_click");
                label.text = context.Substring(0, writePosition);

                writePosition++;
                yield return new WaitForSeconds(0.08f);
            }
        }
        label.text = context;

        touchImage.SetActive(true);
        collider.SetActive(true);
        yield return null;
    }
}
