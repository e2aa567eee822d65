/*
 * Forwards shake start and stop by animation name to the game world singleton with a fixed 1.0
 * argument; nothing happens when no game world exists.
 */
using UnityEngine;

public class ssCameraShaker : MonoBehaviour
{
  public void PlayCamShake( string animName )
  {
    if(null != ssGameWorld.Instance)
    {
      ssGameWorld.Instance.PlayCamShake( true, animName, 1.0f );
    }
  }

  public void StopCamShake( string animName )
  {
    if(null != ssGameWorld.Instance)
    {
      ssGameWorld.Instance.PlayCamShake( false, animName, 1.0f );
    }
  }
}
