/*
 * Spawns copies of particle prefabs assigned in the inspector, chosen by GameObject name. Every
 * prefab with a matching name is spawned, and the attached variant keeps the plain name and
 * parents the copy under Go.
 */
using UnityEngine;

public class Effect_Manager : MonoBehaviour 
{
    public GameObject[] Particle;

	public void Play_Effect(string szFileName, Vector3 Pos)
	{
		for (int i = 0; i < Particle.Length; i++)
		{
			if (Particle[i].name == szFileName)
			{
			    Instantiate(Particle[i], Pos, Quaternion.identity);
			}	
		}
	}

   

	public void Play_Effect_At_Position(string szFileName, Vector3 Pos, GameObject Go)
	{
		for (int i = 0; i < Particle.Length; i++)
		{
			if (Particle[i].name == szFileName)
			{

				GameObject tmpObj;		
				tmpObj= (GameObject)Instantiate(Particle[i], Pos, Quaternion.identity);		
				tmpObj.name = szFileName;
				tmpObj.transform.parent = Go.transform;				
			}
		}
	}
    

   
}
