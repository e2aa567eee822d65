/// <summary>
/// Put on the arsenal's bullet preview camera; fits its viewport to the screen (ArsenalCameraAdapter).
/// </summary>
public class ArsenalBulletCameraAdapter : ArsenalCameraAdapter<ArsenalBulletCameraAdapter>
{
}
