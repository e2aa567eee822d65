using UnityEngine;

/// <summary>
/// Tutorial settings of the item race HUD (MenuInGameIR).
/// </summary>
public class irItemRaceTutorialCfg : MonoBehaviour
{
}
