/*
 * Holds a title label and a body label and sets both texts in one call.
 */
using UnityEngine;

public class Free_Popup : MonoBehaviour 
{
    public UILabel titleText;
    public UILabel bodyText;
    public void SetString( string title, string body )
    {
        titleText.text = title;
        bodyText.text = body;
    }
}
