using UnityEngine;
using System.Collections.Generic;

// Pool_Manager: 파일경로별 풀링된 오브젝트 목록
public class DataNodes
{
	public string			path;
	/// <summary>
	/// ReleaseObject finds a returned object's list by this name, not by path.
	/// </summary>
	public string			name;
	public List<GameObject>	gameobjects = new List<GameObject>();
}

// Pool_Manager: 파일경로별 원본(prev) 오브젝트
public class PrevDataNode
{
	public string		path;
	public GameObject	gameobject;
}
