/*
 * Forwards attack and skill timing calls to the Common_Unit found on this object or one of its
 * parents, and sometimes shows a victory icon.
 */
using UnityEngine;

public class Common_Unit_Body : MonoBehaviour 
{	
    // Private Field
    private Common_Unit m_pCommon_Unit;

    // Public Field
    public GameObject Victory_Icon;
    
    
    
    // Method
    void Start () 
    {
        // The Common_Unit is looked up once in Start, so the relay methods below need Start to
        // have run before they are called.
        m_pCommon_Unit = GetComponentInParent<Common_Unit>();
    }
        
    public void Action_Attack_Point()
    {
        m_pCommon_Unit.Action_Attack_Point();
    }
    public void Action_Attack_End()
    {
        m_pCommon_Unit.Action_Attack_End();
    }
    public void Action_Skill_Attack_Point()
    {
        m_pCommon_Unit.Action_Skill_Attack_Point();
    }
    public void Action_Skill_Attack_End()
    {
        m_pCommon_Unit.Action_Skill_Attack_End();
    }
    
    
    public void Active_Victory_Icon()
    {
        // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1 and
        // shows the icon about half the time.
        if ( Random.Range(0, 2) == 0 )
        {
            Victory_Icon.SetActive(true);
        }
    }
    public void Inactive_Victory_Icon() { Victory_Icon.SetActive(false); }
}
