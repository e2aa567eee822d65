/*
 * Scrolls the main texture offset linearly with time since start, at separate horizontal and
 * vertical rates.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    public float m_HSpeed = 0.5f;
    public float m_VSpeed = 0.5f;

    void Start()
    {

    }

    void Update()
    {
        float offsetH = Time.time * m_HSpeed;
        float offsetV = Time.time * m_VSpeed;
        renderer.material.mainTextureOffset = new Vector2(offsetH, offsetV);
    }
}
