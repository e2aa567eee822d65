using UnityEngine;

/// <summary>
/// Marker placed in a theme track coin group: where a coin goes (its local position) and whether
/// it is a small or a big coin.
/// </summary>
public class ssThemeTrackCoinConfig : MonoBehaviour
{
    public ThemeTrackCoinType CoinType = ThemeTrackCoinType.Small;
}
