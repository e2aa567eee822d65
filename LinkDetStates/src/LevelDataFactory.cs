/*
 * Keeps one common and one elite level-data object in a single, lazily created instance and
 * returns whichever one matches the current level type. The type starts as LevelTypeNull, so the
 * parameterless GetLevelDataObj returns null until ChangeLevelDataState reads a matching garage UI
 * state.
 */
using UnityEngine;



public class LevelDataFactory
{
	public enum	LevelType
	{
		LevelTypeNull,
		LevelTypeCommon,
		LevelTypeElite,
	};

	private ssBaseLevelData	m_EliteLevelData;
	private ssBaseLevelData	m_CommonLevelData;
	private LevelType m_levelType;

	private LevelDataFactory()
	{
		m_EliteLevelData = new ssEliteLevelData();
		m_CommonLevelData = new ssLevelData();
	}

	private static LevelDataFactory m_instance = null;
	public static LevelDataFactory Instance()
	{
		if (m_instance == null)
		{
			m_instance = new LevelDataFactory();
		}
		return m_instance;
	}

	/// <summary>
	/// Replaces both data objects with fresh ones and resets the type, so earlier references stop
	/// being the ones handed out.
	/// </summary>
	public void	Clear( )
	{
		m_EliteLevelData = null;
		m_CommonLevelData = null;
		m_EliteLevelData = new ssEliteLevelData();
		m_CommonLevelData = new ssLevelData();
		m_levelType = LevelType.LevelTypeNull;
	}
	public ssBaseLevelData GetLevelDataObj()
	{
		if( m_levelType == LevelType.LevelTypeCommon )
			return m_CommonLevelData;
		if( m_levelType == LevelType.LevelTypeElite )
			return m_EliteLevelData;
		return null;
	}

	/// <summary>
	/// Ignores the stored type and returns null for LevelTypeNull.
	/// </summary>
	public ssBaseLevelData GetLevelDataObj(LevelType state)
	{
		if (state == LevelType.LevelTypeCommon)
			return m_CommonLevelData;
		if (state == LevelType.LevelTypeElite)
			return m_EliteLevelData;
		return null;
	}

	/// <summary>
	/// Any other UI state keeps the previous type unchanged.
	/// </summary>
	public void	ChangeLevelDataState()
	{
		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SELECT_LEVEL
			|| ViewGarage.m_CurrentUIState == ViewGarage.UIState.LEVEL_INFO)
		{
			m_levelType = LevelType.LevelTypeCommon;
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SELECT_ELITE_LEVEL
		         || ViewGarage.m_CurrentUIState == ViewGarage.UIState.ELITE_UNLOCK_LEVEL_INFO)
		{
			m_levelType = LevelType.LevelTypeElite;
		}
	}

}
