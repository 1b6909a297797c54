/*
 * Acts as a catch zone for falling items. Any 2D trigger contact spawns a destroy effect at the
 * item's local position under m_Effect, which removes itself after one second, and returns the
 * item to the pool.
 */
using UnityEngine;

public class Destroy_Drop_Item : MonoBehaviour {
    public  GameObject  m_Effect;

    void OnTriggerEnter2D(Collider2D other)
    {
        EffectDropDestroy(other);
		Pool_Manager.ReleaseObject( other.gameObject );
    }

    void EffectDropDestroy(Collider2D other)
    {
        GameObject Effect = Instantiate(Resources.Load("PreFab/Minigame/Effect_Drop_Destroy")) as GameObject;

        Transform tEffect = Effect.transform;
        Transform tOther = other.transform;

        tEffect.parent = m_Effect.transform;
        tEffect.localScale = new Vector3(1, 1, 1);
        tEffect.localPosition = new Vector3(tOther.localPosition.x, tOther.localPosition.y, 0);

        Effect_Destroy EffectDestroy = tEffect.GetComponent<Effect_Destroy>();
        EffectDestroy.DestroyObject();
    }
}
