/*
 * Spins its object about the local back axis at 100 degrees per second, with the sign taken from
 * m_iDirection, which AwardAccelBanding sets. Meanwhile it ping-pongs the material's _AddColor
 * between two colours, one sweep every m_Duration seconds.
 */
using UnityEngine;

public class AwardAccelBandingAnim : MonoBehaviour
{
    public Material m_Mat;

    public Color m_lerpColor;
    public Color m_ColorStart = Color.black;
    public Color m_ColorEnd = Color.white;
    public float m_Duration = 1.0F;
    public int   m_iDirection = 1;


    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * 100.0f * m_iDirection, Space.Self);

        float t = Mathf.PingPong(Time.time, m_Duration) / m_Duration;

        m_lerpColor = Color.Lerp(m_ColorStart, m_ColorEnd, t);

        m_Mat.SetColor("_AddColor", m_lerpColor);

    }
}
