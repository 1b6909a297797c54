using UnityEngine;

public class Worker : MonoBehaviour {

    public MinigameScene    m_MinigameScene;
    public GameObject       m_Effect;
    public Animator         m_Animator;

    Transform               m_ThisTr;
    Transform               m_EffectTr;
    
	void Start () 
    {
        m_ThisTr = transform;
        m_EffectTr = m_Effect.transform;
	}


    public void PlayGame()
    {
        m_Animator.Play("move");
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if(m_MinigameScene.IsPlaying())
        {
            switch(other.tag)
            {
                case "Drop_Object_Fish":        Manager.Get_Audio_Manager().Play_SFX("mini_fish");      AddScore((int)MinigameScene.SCORE_KIND.FISH, 1);         break;
                case "Drop_Object_Squid":       Manager.Get_Audio_Manager().Play_SFX("mini_fish");      AddScore((int)MinigameScene.SCORE_KIND.SQUID, 2);         break;
                case "Drop_Object_Mermaid":     Manager.Get_Audio_Manager().Play_SFX("mini_bonusfish"); AddScore((int)MinigameScene.SCORE_KIND.MERMAID, 5);         break;
                case "Drop_Object_StarFish":    Manager.Get_Audio_Manager().Play_SFX("mini_starfish");  m_Animator.Play("hit");  AddScore((int)MinigameScene.SCORE_KIND.STARFISH, -1);    break;
                case "Drop_Object_Bomb":        Manager.Get_Audio_Manager().Play_SFX("mini_bomb");      m_Animator.Play("explosion");   EffectString("BOOM!", Color.red, new Vector3(1.0f, 1.0f, 1.0f));  EffectExplosion(); m_MinigameScene.EndGame(); break;
                case "Drop_Object_ItemBox":     Manager.Get_Audio_Manager().Play_SFX("mini_itembox");   EffectString("GET ITEM!", Color.yellow, new Vector3(1.0f, 1.0f, 1.0f)); AddScore((int)MinigameScene.SCORE_KIND.ITEMBOX, 1);     break;
            }        
        }

        Pool_Manager.ReleaseObject(other.gameObject);
    }

    void AddScore(int iKind, int iAddScore)
    {
        switch(iKind)
        {
            case (int)MinigameScene.SCORE_KIND.FISH:
            case (int)MinigameScene.SCORE_KIND.STARFISH:
            case (int)MinigameScene.SCORE_KIND.MERMAID:
            case (int)MinigameScene.SCORE_KIND.SQUID:
                EffectScore(iAddScore);
                break;
        }

        m_MinigameScene.AddScore(iKind, iAddScore);
    }

    void EffectScore(int iScore)
    {
        if(iScore < 0)
        {
            EffectString(iScore.ToString(), Color.red, new Vector3(1.0f, 1.0f, 1.0f));
        }
        else if(iScore == 1)
        {
            EffectString("+" + iScore.ToString(), Color.yellow, new Vector3(1.0f, 1.0f, 1.0f));
        }
        else if(iScore == 2)
        {
            EffectString("+" + iScore.ToString(), Color.yellow, new Vector3(1.2f, 1.2f, 1.2f));
        }
        else
        {
            EffectString("+" + iScore.ToString(), Color.magenta, new Vector3(1.4f, 1.4f, 1.4f));
        }
    }

    void EffectString(string szEffect, Color color, Vector3 scale)
    {
        GameObject origin = Pool_Manager.CreateObject("PreFab/Minigame/Effect_Score");
        Transform tr = origin.transform;

        tr.parent = m_EffectTr;
        tr.localScale = new Vector3(1, 1, 1);
        tr.localPosition = new Vector3(m_ThisTr.localPosition.x, m_ThisTr.localPosition.y + 30, m_ThisTr.localPosition.z);

        Effect_Score _EffectScore = tr.GetComponent<Effect_Score>();
        _EffectScore.Initialize(szEffect, color, scale);
        _EffectScore.Play();
    }

    void EffectExplosion()
    {
        GameObject origin = Instantiate(Resources.Load("PreFab/Minigame/Effect_Explosion")) as GameObject;

        Transform tr = origin.transform;

        tr.parent = m_EffectTr;
        tr.localScale = new Vector3(1, 1, 1);

        tr.localPosition = new Vector3(m_ThisTr.localPosition.x, m_ThisTr.localPosition.y, m_ThisTr.localPosition.z);

        Effect_Destroy _EffectDestroy = tr.GetComponent<Effect_Destroy>();
        _EffectDestroy.DestroyObject(1.5f);
    }



    
}
