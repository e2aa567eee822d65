/*
 * Keeps one scene prefab loaded at a time under this object and pans its camera sideways while the
 * player drags. SetCurrentScene loads the prefab for a SceneType from Resources through
 * m_ScenePath, places it under this object and caches its child "Camera", calling ReleaseCurScene
 * first whenever the type changes. Each frame Update turns a horizontal drag into m_OffsetX and
 * applies it to that camera. It then moves every object registered by BindPoint so it sits over
 * its scene anchor as seen through m_Camera2.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Guild : MonoBehaviour
{
	
	/// <summary>
	/// Values index m_ScenePath; Max marks "no scene loaded" and is the start value of
	/// m_CurrentScene.
	/// </summary>
	public enum SceneType
	{
		Chapter1 = 0,
		Chapter2,
		Chapter3,
		Chapter4,
		Chapter5,
		Chapter6,
		Chapter7,
		Chapter8,
		Chapter9,
		Chapter10,
		MainMenu,
		CarTeam,
		Max,
	};
	
	SceneType m_CurrentScene = SceneType.Max;
	static Guild m_Instance;
	public static Guild Instance { get { return m_Instance; }}

	/// <summary>
	/// initCameraPoint picks the starting pan: 0 gives offset 20, 1 or -1 gives 0, 2 gives -20, and
	/// any other value keeps the current offset.
	/// </summary>
	public void SetCurrentScene( SceneType type, int initCameraPoint = -1 )
	{
		// Bindings and the offset are reset before the same-scene check, so calling again with the
		// loaded scene still drops every BindPoint pair and re-pans without reloading.
		m_Pair.Clear();
		
		switch (initCameraPoint)
		{
		case 0:
			m_OffsetX = 20;
			break;
		case 1:
		case -1:
			m_OffsetX = 0;
			break;
		case 2:
			m_OffsetX = -20;
			break;
		}
		
		if ( m_CurrentScene == type )
		{
			return;
		}
		
		m_MousePrevFrameX = 0;
		m_MouseDownTimer = 0;
		ReleaseCurScene();
		
		
		int idx = (int)type;
		if ( idx < 0 || idx >= m_ScenePath.Length )
			ssLogger.LogErrorFinalDistribution ( "cant fine scene " + type );
			
		var res = Resources.Load<GameObject>( m_ScenePath[idx] );
		if ( res == null )
			ssLogger.LogErrorFinalDistribution ( "cant find scene prefab " + type );

		m_Scene = Instantiate ( res ) as GameObject;
		m_Scene.transform.parent = this.transform;
		m_Scene.transform.localPosition = new Vector3(-2000, 0, 0 );
		m_Scene.transform.localRotation = Quaternion.identity;
		
		m_CurrentScene = type;
		
		m_Camera = m_Scene.transform.Find("Camera").GetComponent<Camera>();
		// Linear panning is always applied to this saved position, so offsets never build up on a
		// moved camera.
		m_OrigCameraPos = m_Camera.transform.position;
		
		cmt = CameraMoveType.ECMT_Linear;
		
		if ( cmt == CameraMoveType.ECMT_Point )
		{
			if ( cameraPosPoint == null )
			{
				cameraPosPoint = new List<Transform>();
				
				int cnt = 0;
				
				var tmp = m_Scene.transform.FindChild( "CameraPoint" + cnt );
				while( tmp )
				{
					cameraPosPoint.Add( tmp );
					tmp = m_Scene.transform.FindChild( "CameraPoint" + ++cnt );
				}
			}
		
			int idxToSet = cameraPosPoint.Count / 2;
			
			if ( initCameraPoint >= 0 )
				idxToSet = initCameraPoint;
		
			
			if ( cameraPosPoint.Count > idxToSet )
			{
				pointIndex = idxToSet;
				m_Camera.transform.position = cameraPosPoint[pointIndex].position;
				
			}
			
			targetPoint = m_Camera.transform.position;
		}
		else
		{
			cameraPosPoint = null;
		}

		bInited = true;
	}

	public void ReleaseCurScene()
	{
		if ( m_Scene != null )
		{
			Destroy( m_Scene );
			m_Scene = null;
		}
		cameraPosPoint = null;
		m_Camera = null;
		// Emptying the pairs keeps Update's binding loop from reaching the now-null m_Camera.
		m_Pair.Clear();
		
		bInited = false;
		// Max never matches a loadable type, so the next SetCurrentScene always loads.
		m_CurrentScene = SceneType.Max;
	}
	
	/// <summary>
	/// Registers t against the scene child at path point; nothing is added when no scene is loaded
	/// or the path is not found.
	/// </summary>
	public void BindPoint( string point, Transform t )
	{
		if ( m_Scene )
		{
			var bindPoint = m_Scene.transform.Find( point );
			if ( bindPoint != null )
				m_Pair.Add(new KeyValuePair<Transform, Transform>( bindPoint, t ));
		}
	}
	
	void Awake()
	{
		m_Instance = this;
	}
	
	
	Vector3 targetPoint = Vector3.zero;
	public enum CameraMoveType { ECMT_Linear, ECMT_Point, }
	List< KeyValuePair< Transform, Transform > > m_Pair = new List<KeyValuePair<Transform, Transform>>();
	
	
	CameraMoveType cmt;
	List< Transform > cameraPosPoint;
	int pointIndex;
	public string[] m_ScenePath;

	public GameObject m_Scene;
	public Camera m_Camera;
	public Camera m_Camera2;
	
	public bool enableMove = true;
	
	float m_MousePrevFrameX;
	[HideInInspector] public float m_OffsetX;
	float m_MouseDownTimer;
	Vector3 m_OrigCameraPos;
	
	
	void Update()
	{

		float  deltaX = 0;
		
		if ( enableMove )
		{
			// Dragging pans only in the motorcade home state with its chat and info menus closed,
			// or in the drift-world home state with no player info open and no popup shown.
			bool canMove = ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_HOME && !MenuComponent<MenuMotorcadeHome>.Instance.m_MenuChat.gameObject.active && !MenuComponent<MenuMotorcadeHome>.Instance.m_MenuMotorcadeInfo.gameObject.active;
			canMove |= ViewGarage.m_CurrentUIState == ViewGarage.UIState.DRIFTWORLD_HOME && dwMenuPlayerInfo.m_Current == null && (MenuPopUp.IsShow == false);
			
			if ( canMove )
			{
				if ( Input.GetMouseButtonDown( 0 ) )
				{
					m_MouseDownTimer = Time.realtimeSinceStartup;
					m_MousePrevFrameX = Input.mousePosition.x;
				}
	
				// A touch drag uses the touch delta; a mouse drag uses the change since the
				// last frame.
				if ( Input.GetMouseButton( 0 ) || Input.touchCount == 1 )
				{
					if ( Input.touchCount > 0 )
						deltaX = Input.GetTouch( 0 ).deltaPosition.x;
					else
					{
						deltaX = Input.mousePosition.x - m_MousePrevFrameX;
						m_MousePrevFrameX = Input.mousePosition.x;
					}
					// A 100-pixel drag moves the offset 7 units, and the result is held within -25
					// to 20.
					m_OffsetX += deltaX*0.07f;
					m_OffsetX = Mathf.Clamp( m_OffsetX, - 25, 20 );
				}
			}
		}
	
		if ( bInited )
		{
			if ( cmt == CameraMoveType.ECMT_Point )
			{
				if ( (m_Camera.transform.position - targetPoint).sqrMagnitude > 0.1f )
				{
					var newPos = Vector3.Lerp( m_Camera.transform.position, targetPoint, 1 );
					m_Camera.transform.position = newPos;
				}
				else
				{
					if ( deltaX < -12 )
					{
						int nextIndex = pointIndex + 1;
						if ( nextIndex < cameraPosPoint.Count )
						{
							pointIndex = nextIndex;
							targetPoint = cameraPosPoint[pointIndex].position;
						}
					}
					else if ( deltaX > 12 )
					{
						
						int nextIndex = pointIndex - 1;
						if ( nextIndex >= 0 )
						{
							pointIndex = nextIndex;
							targetPoint = cameraPosPoint[pointIndex].position;
						}
					}
				}
			}
			else
			{
				m_Camera.transform.position = m_OrigCameraPos + new Vector3(m_OffsetX, 0, 0);
			}
		}
	
		// Projects each anchor through m_Camera, rescales it into m_Camera2's viewport rect and
		// turns it back into a world point. Example: x 480 on a 960-wide screen is 0.5 across, so
		// a rect starting at 100 and 400 wide gives x 300.
		for( int i = 0; i < m_Pair.Count; ++i )
		{
			var screenPos = m_Camera.WorldToScreenPoint( m_Pair[i].Key.position );
			
			var pos = new Vector3(m_Camera2.pixelRect.xMin, m_Camera2.pixelRect.yMin, 0);
			pos.x += (screenPos.x/Screen.width) * m_Camera2.pixelRect.width;
			pos.y += (screenPos.y/Screen.height) * m_Camera2.pixelRect.height;
			
			pos = m_Camera2.ScreenToWorldPoint( pos );
			
			if ( m_Pair[i].Value != null )
			{
				if( m_Pair[i].Value.transform.position != pos )
				{
					m_Pair[i].Value.transform.position = pos;
				}
			}
		}
	}
	
		
	void OnDestroy()
	{
		m_Instance = null;
	}
	
	bool bInited;
	
	public void HideScene()
	{
		if ( m_Camera != null )
		{
			// A mask of 0 renders no layers; ShowScene's mask of 1 renders layer 0 only.
			m_Camera.camera.cullingMask = 0;
		}
	}
	
	public void ShowScene()
	{
		if ( m_Camera != null )
		{
			m_Camera.camera.cullingMask = 1;
		}
	}

}
