/*
 * Per-type static slot: Instance returns whatever SetStPointer last stored.
 */
using UnityEngine;

public class SimpMonoSingleton<T>:MonoBehaviour
{
	static T m_pSinglet;
    public static T Instance 
	{ 
		get
		{
			return m_pSinglet;
		}
	}
	
	public void SetStPointer(T pT)
	{
		m_pSinglet = pT;
	}
}
