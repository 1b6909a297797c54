using UnityEngine;

using System.Collections.Generic;

//	Object Pool Manager
public class Pool_Manager : MonoBehaviour
{
	static GameObject m_PrevContainer;
	
	static List<DataNodes> m_NodePool;
	static List<PrevDataNode> m_PrevPool;

	public static void ClearPool()
	{
		// Only references are dropped; the Pool_Manager and prev objects are not destroyed here,
		// and the next call builds a new pool.
		m_NodePool = null;
		m_Container = null;

		m_PrevPool = null;
	}

	//PrevPool에 몹 생성
	public static GameObject PrevCreateObject(string szPathFileName)
	{
		if(m_NodePool == null)
		{
			CreatePool();
		}

		// A path Resources.Load cannot find gives null, and Instantiate then throws.
		GameObject go = Instantiate(Resources.Load(szPathFileName)) as GameObject;
		go.transform.parent = m_PrevContainer.transform;
		// It is kept inactive under prev as the template for later clones.
		go.SetActive(false);


		PrevDataNode pTempData;
		pTempData = new PrevDataNode();
		pTempData.path = szPathFileName;
		pTempData.gameobject = go;

		m_PrevPool.Add(pTempData);

		return go;
	}

	//PrevPool에서 GameObject 반환
	static GameObject GetPrevObject(string szPathFileName)
	{
		for (int i = 0; i < m_PrevPool.Count; i++)
		{
			PrevDataNode pTempData = m_PrevPool[i];

			if (pTempData.path == szPathFileName)
			{
				return pTempData.gameobject;
			}
		}

		return null;
	}

	//몹을 오브젝트 풀에 생성
	public static void PoolingObject(string szPathFileName, int iCount)
	{
		if(m_NodePool == null)
		{
			CreatePool();
		}

#region prev
		GameObject go = GetPrevObject(szPathFileName);

		if (go == null)
		{
			go = PrevCreateObject(szPathFileName);
		}
#endregion prev

		DataNodes dataNodes = new DataNodes();

		int i = 0;
		for (; i < m_NodePool.Count; i++)
		{
			if (m_NodePool[i].path == szPathFileName)
			{
				dataNodes = m_NodePool[i];
				break;
			}
		}

		//기존에 생성되어 잇던 것이 있는지 확인
		if (i == m_NodePool.Count)
		{	
			// The loop ran to the end, so this path has no node yet.
			dataNodes = CreateDataNodes(szPathFileName, go.name);
		}

		//요청된 개수만큼 몹을 오브젝트 풀에 생성
		for (int j = 0; j < iCount; j++)
		{
			GameObject go2 = Instantiate(go) as GameObject;

			go2.name = go.name;	// Pool매니저를 이용하지 않고 생성했을 경우, 풀링된 오브젝트의 이름은 ex)Marine(Clone) 이렇게 나오기 때문에 해당 이름을 변경해주는 과정이 필요하다.
			go2.SetActive(false);
			go2.transform.parent = m_Container.transform;

			dataNodes.gameobjects.Add(go2);
		}
	}
	
	//몹을 생성하는 함수
	public static GameObject CreateObject(string szPathFileName)
	{	
		if(m_NodePool == null)
		{
			CreatePool();
		}

		GameObject go = null;

		//만들어진 오브젝트 풀에서 몹을 검색하여 비활성화된 넘 찾기
		DataNodes dataNodes = new DataNodes();
		for(int i = 0; i < m_NodePool.Count; i++)
		{
			dataNodes = m_NodePool[i];
			
			if(dataNodes.path == szPathFileName)
			{
				// Pooled objects leave from the front and released ones are appended, so the
				// oldest idle one is reused first.
				if(dataNodes.gameobjects.Count > 0)
				{
					go = dataNodes.gameobjects[0];
					
					dataNodes.gameobjects.RemoveAt(0);
					
					go.transform.parent = null;
					go.SetActive(true);
				}
				else
				{
					GameObject prevObj = GetPrevObject(szPathFileName);

					if (prevObj == null)
					{
						go = Instantiate(Resources.Load(szPathFileName)) as GameObject;
					}
					else
					{
						go = Instantiate(prevObj) as GameObject;

						go.name = prevObj.name;
						go.SetActive(true);
					}
				}

				break;
			}
		}			
		
		//생성되지 않았을 경우 생성
		if(go == null)
        {
			GameObject prevObj = GetPrevObject(szPathFileName);

			if (prevObj == null)
			{
				go = Instantiate(Resources.Load(szPathFileName)) as GameObject;
			}
			else
			{
				//생성되지 않았으면 어쩔 수 없다. 생성해주자으
				go = Instantiate(prevObj) as GameObject;
				
				go.name = prevObj.name;
				go.SetActive(true);
			}

			// An empty node is added so that a later ReleaseObject with this name pools the object
			// instead of destroying it.
			CreateDataNodes(szPathFileName, go.name);
		}
		
		return go;
	}
	////////////////// 개인적으로 생성했을 경우 오브젝트 풀에 담아두고 재활용 하지만, 사용하고자 하는 몹을 찾을 수 없는 경우 생성하여 목록에 추가한다. ///////////

	//	Initiate the ObjectPool Class
	static GameObject m_Container = null;
	private static void CreatePool()
	{
		// 컨테이너 생성
		m_Container = new GameObject( "Pool_Manager" );
		// prev hangs under the container, so the whole pool has one root object.
		m_PrevContainer = new GameObject("prev");
		m_PrevContainer.transform.parent = m_Container.transform;

		// 데이터 리스트
		m_NodePool = new List<DataNodes>();
		m_PrevPool = new List<PrevDataNode>();
	}

	// 리스트에 파일경로 및 게임오브젝트 리스트 추가
	private static DataNodes CreateDataNodes( string szPathFileName, string szName )
	{   // 없으면 생성
	   DataNodes data;
	   data = new DataNodes();
	   data.path = szPathFileName;
	   data.name = szName;
	   data.gameobjects = new List<GameObject>();
	   
	   // 노드 리스트 추가
	   m_NodePool.Add( data );

	   // 새로운 데이터노드 반환
	   return data;
	}
	
	///////////// 몹 죽으면 오브젝트 풀로 회수 //////////
	//	Release the Object back to the pool
	public static void ReleaseObject( GameObject obj )
	{
		if (m_NodePool != null)
		{
			for (int i = 0; i < m_NodePool.Count; i++)
			{
				// Matching is by name, not by path, so a pooled object must keep its template's
				// name without "(Clone)".
				if (obj.name == m_NodePool[i].name)
				{
					obj.SetActive(false);

					obj.transform.parent = m_Container.transform;

					m_NodePool[i].gameobjects.Add(obj);

					return;
				}
			}
		}

		// 풀 데이터에 없을 경우 파괴
		Destroy(obj);
	}
}
