/*
 * Gathers every Animation and ParticleSystem beneath this object and turns off their automatic
 * start, so they run only through Play and halt through Stop. Each enable rewinds the animations
 * to their first frame, so a reused object starts from its initial pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayEffect:MonoBehaviour
{
	List<Animation> m_Anims = new List<Animation>();
	List<ParticleSystem> m_Par = new List<ParticleSystem>();
	
	private bool isPlaying;
	
	public bool IsPlaying
	{
		get
		{
			return isPlaying;
		}
	}
	
	void Awake()
	{
		Animation [] animationFinds = gameObject.GetComponentsInChildren<Animation>();
		foreach(Animation ani in animationFinds)
		{
			ani.playAutomatically = false;
			m_Anims.Add(ani);
		}
		
		ParticleSystem [] parFinds = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem par in parFinds)
		{
			par.playOnAwake = false;
			m_Par.Add(par);
		}
	}
	
	/// <summary>
	/// Enabling each state briefly at time 0 and sampling applies the first frame without leaving
	/// the clip running.
	/// </summary>
	void OnEnable()
	{
		for(int i = 0; i < m_Anims.Count; ++i)
		{
			foreach(AnimationState state in m_Anims[i])
			{
				state.time = 0;
				state.enabled = true;
				m_Anims[i].Sample();
				state.enabled = false;
			}
		}
	}
	
	void Play()
	{
		isPlaying = true;
		
		for(int i = 0; i < m_Anims.Count; ++i)
		{
			m_Anims[i].Play();
		}
		
		for(int i = 0; i < m_Par.Count; ++i)
		{
			m_Par[i].Play();
		}
	}
	
	void Stop()
	{
		isPlaying = false;
	
		for(int i = 0; i < m_Anims.Count; ++i)
		{
			m_Anims[i].Stop();
		}
		
		for(int i = 0; i < m_Par.Count; ++i)
		{
			// Passing true also stops child particle systems.
			m_Par[i].Stop(true);
		}
	}
}
