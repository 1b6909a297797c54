/*
 * Spawns falling minigame items on a timer. The scene calls DropObject with elapsed play time, and
 * once the spawn time has passed it picks a prefab name from m_DropItemList by a weighted roll for
 * the current ten-second band and takes that prefab from the pool. The same roll shortens the
 * spawn gap and raises gravity as bands advance. This difficulty is shared state that
 * GetObjectIndex writes and that CreateObject and DropObject read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Drop_Item : MonoBehaviour {
    // 생성할 오브젝트 목록
    public  List< string >  m_DropItemList;

    /// <summary>
    /// Guards the one-time drop of index 5 at the start of the 30-second band; once true it stays
    /// true for this instance.
    /// </summary>
    private bool            m_bItem = false;    // 상자 아이템이 나오지 않음
    private float           m_fPlayTime;
    /// <summary>
    /// Starts at 0, so the first DropObject call spawns at once; after that at most one item spawns
    /// per call, spaced by the delay.
    /// </summary>
    private float           m_fCreateTime;      // 오브젝트 생성 시간
    /// <summary>
    /// Seconds between spawns and the gravity scale of new items; GetObjectIndex lowers the delay
    /// from 0.2 to 0.06 and raises gravity from 0.05 to 0.12 by band.
    /// </summary>
    private float           m_fDelayTime = 0.2f;
    private float           m_fGravityScale = 0.05f;

    public  void    DropObject(float fPlayTime)
    {
        m_fPlayTime = fPlayTime;

        if (m_fCreateTime < Time.time)
        {
            // 오브젝트 생성
            CreateObject(m_DropItemList[GetObjectIndex(m_fPlayTime)]);
            // Uses the delay as updated by the GetObjectIndex call just above, so a band change
            // affects the very next gap.
            m_fCreateTime = Time.time + m_fDelayTime;
        }
    }

    void CreateObject(string szPrefab)
    {
		GameObject drop = Pool_Manager.CreateObject( "PreFab/Minigame/" + szPrefab );

		Transform tDrop = drop.transform;

		tDrop.parent = transform;
		tDrop.localScale = new Vector3( 1, 1, 1 );

		// Item boxes spawn within x -300 to 299 rather than -360 to 359, since integer
		// Random.Range excludes its upper bound; all items spawn at y 280.
		if (szPrefab == "ItemBox")
		{
			tDrop.localPosition = new Vector3( Random.Range( -300, 300 ), 280, 0 );
		}
		else
		{
			tDrop.localPosition = new Vector3( Random.Range( -360, 360 ), 280, 0 );
		}

		Rigidbody2D drop_Rigidbody2D = tDrop.GetComponent< Rigidbody2D >();
		drop_Rigidbody2D.velocity = new Vector2( Random.value > 0.5f? -0.1f : 0.1f, 0 );
		drop_Rigidbody2D.gravityScale = m_fGravityScale;
    }

    // 오브젝트 종류 반환
    int GetObjectIndex(float fPlayTime)
    {
        // iRange is 1 to 99 and the thresholds are cumulative, with any roll above the last one
        // falling through to index 3. The band is (int)fPlayTime / 10, so 25.7 seconds gives band
        // 2, and from 100 seconds no case matches and every call returns 3.
        int iRange = Random.Range(1, 100);

        // 10초 단위로 체크
        switch ((int)fPlayTime / 10)
        {
            case 0: // ~ 9초
                // Example: a roll of 88 fails 85 but passes 90 and returns 1; a roll of 97 passes
                // none and returns 3.
                if (iRange <= 85)
                {
                    return 0;
                }
                else if (iRange <= 90)
                {
                    return 1;
                }
                else if (iRange <= 95)
                {
                    return 2;
                }
                break;
            case 1: // 10 ~ 19초
                m_fDelayTime = 0.18f;
                m_fGravityScale = 0.06f;

                if (iRange <= 75)
                {
                    return 0;
                }
                else if (iRange <= 85)
                {
                    return 1;
                }
                else if (iRange <= 90)
                {
                    return 2;
                }
                break;
            case 2: // 20 ~ 29초
                m_fDelayTime = 0.16f;
                m_fGravityScale = 0.07f;

                if (iRange <= 60)
                {
                    return 0;
                }
                else if (iRange <= 75)
                {
                    return 1;
                }
                else if (iRange <= 80)
                {
                    return 2;
                }
                break;
            case 3: // 30 ~ 39초
                if (m_bItem)
                {
                    if (iRange <= 40)
                    {
                        return 0;
                    }
                    else if (iRange <= 60)
                    {
                        return 1;
                    }
                    else if (iRange <= 65)
                    {
                        return 4;
                    }
                    else if (iRange <= 70)
                    {
                        return 2;
                    }
                }
                else
                {
                    // The first call in band 3 always returns 5 and sets the harder timing; later
                    // band-3 calls use the table above and leave the timing unchanged.
                    m_fDelayTime = 0.14f;
                    m_fGravityScale = 0.08f;
                    m_bItem = true;
                    return 5;
                }
                break;
            case 4: // 40 ~ 49초
                m_fDelayTime = 0.12f;
                m_fGravityScale = 0.09f;

                if (iRange <= 20)
                {
                    return 0;
                }
                else if (iRange <= 50)
                {
                    return 1;
                }
				else if (iRange <= 55)
				{
					return 4;
				}
				else if (iRange <= 60)
				{
					return 2;
				}
                break;
            case 5: // 50 ~ 59초
                m_fDelayTime = 0.1f;
                m_fGravityScale = 0.1f;

                if (iRange <= 5)
                {
                    return 0;
                }
                else if (iRange <= 40)
                {
                    return 1;
                }
				else if (iRange <= 45)
				{
					return 4;
				}
				else if (iRange <= 50)
				{
					return 2;
				}
                break;
            case 6: // 60 ~ 69초
                m_fDelayTime = 0.08f;
                m_fGravityScale = 0.11f;

                if (iRange <= 5)
                {
                    return 0;
                }
                else if (iRange <= 25)
                {
                    return 1;
                }
				else if (iRange <= 35)
				{
					return 4;
				}
				else if (iRange <= 40)
				{
					return 2;
				}
                break;
            case 7:
                m_fDelayTime = 0.06f;
                m_fGravityScale = 0.12f;

                if (iRange <= 15)
                {
                    return 1;
                }
                else if (iRange <= 25)
                {
                    return 4;
                }
				else if (iRange <= 30)
				{
					return 2;
				}
                break;
            // Bands 8 and 9 set no timing, so the 0.06 delay and 0.12 gravity from band 7 carry
            // over.
            case 8:
                if (iRange <= 5)
                {
                    return 1;
                }
                else if (iRange <= 15)
                {
                    return 4;
                }
				else if (iRange <= 20)
				{
					return 2;
				}
                break;
            case 9:
                if (iRange <= 5)
                {
                    return 4;
                }
				else if (iRange <= 10)
				{
					return 2;
				}
                break;
        }

        return 3;
    }
}
