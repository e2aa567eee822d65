/// <summary>
/// Put on the arsenal's weapon preview camera; fits its viewport to the screen (ArsenalCameraAdapter).
/// </summary>
public class ArsenalWeaponCameraAdapter : ArsenalCameraAdapter<ArsenalWeaponCameraAdapter>
{
}
