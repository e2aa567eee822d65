/*
 * Holds an empty Awake and empty OnCreate, OnJoin and OnFind message handlers.
 */
using Protocol;

public class MenuMotorcadeInfo : UnityEngine.MonoBehaviour
{
    void Awake()
    {
    }

    void OnCreate()
    {
    }

    void OnJoin()
    {
    }

    void OnFind()
    {
    }
}
