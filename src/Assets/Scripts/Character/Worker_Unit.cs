/*
 * Drives a worker through a loop. It walks toward negative x until it passes -13, fishes for 3
 * seconds, then walks back toward positive x until it passes -11.5. It then pauses 0.65 seconds,
 * adds gold scaled by the item buff, and starts walking again. Update moves it only in the move
 * and collect states, and each timed pause is a coroutine that switches the next state. Die leaves
 * a ghost at the HP bar and returns the object to the pool.
 */
using UnityEngine;
using System.Collections;

public class Worker_Unit : MonoBehaviour {

    public enum ACTION
    {
        ACTION_MOVE = 0,
        ACTION_FISH = 1,
        ACTION_COLLECT = 2,
        ACTION_STOP = 3,
    }

    public GameObject m_Body;
    public GameObject m_Hp_Bar;
    
    private Animator m_Animator;
    private MiniMap_Unit m_MiniMap_Unit;

    /// <summary>
    /// Local units per second, multiplied by Time.deltaTime in Update.
    /// </summary>
    private float m_fMoveSpeed = 0.793f;

    private ACTION m_Action;

    private Transform m_ThisTr;
    private Transform m_hpBarTr;

    // Use this for initialization
    void Start()
    {
        m_ThisTr = transform;

        m_hpBarTr = m_Hp_Bar.transform;

        m_Animator = m_Body.GetComponent<Animator>();

        m_MiniMap_Unit = GetComponent<MiniMap_Unit>();

		if (m_MiniMap_Unit != null)
		{
			m_MiniMap_Unit.InitSetting();
		}

        Change_Action(ACTION.ACTION_MOVE);
    }

    private void Change_Action(ACTION Action)
    {
        m_Action = Action;

        switch (m_Action)
        {
            case ACTION.ACTION_MOVE:
            {
                // The sign of scale x sets facing: -1 while walking toward negative x, +1 while
                // collecting toward positive x.
                m_ThisTr.localScale = new Vector3(-1f, 1f, 1f);
                m_Animator.Play("move");
                break;
            }
            case ACTION.ACTION_FISH:
            {
                m_Animator.Play("fish");
                break;
            }

            case ACTION.ACTION_COLLECT:
            {
                m_ThisTr.localScale = new Vector3(1f, 1f, 1f);
                m_Animator.Play("collect");
                break;
            }

            // Stop keeps the current animation and scale, and Update has no stop case, so the
            // worker stands still until Stop_Coroutine moves it on.
            case ACTION.ACTION_STOP:
            {
                break;
            }
        }
    }


    // Update is called once per frame
    private void Update()
    {

        switch(m_Action)
        {
            case ACTION.ACTION_MOVE:
            {
                m_ThisTr.localPosition = new Vector3(m_ThisTr.localPosition.x - m_fMoveSpeed * Time.deltaTime, m_ThisTr.localPosition.y, m_ThisTr.localPosition.z);
                // The state changes before the coroutine starts, so the move branch stops running
                // and the coroutine is started only once per crossing.
                if (m_ThisTr.localPosition.x < -13)
                {
                    Change_Action(ACTION.ACTION_FISH);
                    StartCoroutine("Fish_Coroutine");
                }
                break;
            }
            case ACTION.ACTION_COLLECT:
            {
                m_ThisTr.localPosition = new Vector3(m_ThisTr.localPosition.x + m_fMoveSpeed * Time.deltaTime, m_ThisTr.localPosition.y, m_ThisTr.localPosition.z);
                if (m_ThisTr.localPosition.x > -11.5f)
                {
                    Change_Action(ACTION.ACTION_STOP);
                    StartCoroutine("Stop_Coroutine");
                }
                break;
            }
        }
    }

    IEnumerator Fish_Coroutine()
    {
        yield return new WaitForSeconds(3f);
        Change_Action(ACTION.ACTION_COLLECT);
    }

    IEnumerator Stop_Coroutine()
    {
        yield return new WaitForSeconds(0.65f);
        // Integer arithmetic truncates. A rate of 150 gives 1500 / 100 = 15 gold; a rate of 105
        // gives 1050 / 100 = 10.
        int iAddGold = 10 * GameScene._t.GetItemBuff().GetIncResourceAmountRate() / 100;
        Manager.Get_Data_Manager().Gold += iAddGold;
        GameScene._t.GetUI().CheckVisibleSlot();
        Change_Action(ACTION.ACTION_MOVE);
    }


    //승리.
    public void Victory()
    {
    }
    

    //패배.
    public void Die()
    {
        // The ghost uses the HP bar's world position, not the body's.
        GameScene._t.m_Character_Ghost.Add_Ghost(Data_Manager.m_iWorkerIndex, m_hpBarTr.position);
        if (m_MiniMap_Unit != null)
            m_MiniMap_Unit.enabled = true;
        Pool_Manager.ReleaseObject(gameObject);
    }

}
