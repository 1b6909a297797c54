/*
 * Gives callers three parameterless ways to end an object: return its parent or itself to
 * Pool_Manager, or just deactivate it.
 */
using UnityEngine;

public class Animator_Event : MonoBehaviour
{
    public void DestroyParentObject()
    {
        Pool_Manager.ReleaseObject( transform.parent.gameObject );
    }

    public void DestroyObject()
    {
        Pool_Manager.ReleaseObject( transform.gameObject );
    }

    public void SetActiveFalse()
    {
        gameObject.SetActive( false );
    }
}
