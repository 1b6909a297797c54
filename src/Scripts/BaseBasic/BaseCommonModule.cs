/*
 * Gives subclasses static helpers to add diamonds to Data_Manager's Diamond total and to show a
 * shop-scene warning made of the amount followed by string 38010.
 */
using UnityEngine;

public class BaseCommonModule : MonoBehaviour 
{
    protected static void AddDiamond(int iDiamond)
    {            
        Manager.Get_Data_Manager().Diamond += iDiamond;        
    }

    protected static void InappPurchase_Warning(int iDiamond)
    {
        Manager.PopUpWarning(ShopScene._t, iDiamond.ToString() + " " + Manager.Get_String_Index( 38010 ));
    }
}
