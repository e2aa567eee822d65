/*
 * Sets up the end-of-tutorial screen: on Start it makes the UI camera clear nothing, registers it
 * as ssGame's UI camera, then creates and shows the MenuTutorialEnd menu under this object.
 */
using Protocol;
using UnityEngine;

public class ViewTutorialEnd : MonoBehaviour
{
    public Camera m_UICamera;
    GameObject cachedGo;
	// Use this for initialization

    void Awake()
    {
        cachedGo = this.gameObject;
    }
	void Start () {
        m_UICamera.clearFlags = CameraClearFlags.Nothing;
        ssGame.UICamera = m_UICamera;
        MenuEndTutorial.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuTutorialEnd").Visable(true);
	}
}
