/*
 * Applies a track tile's effects to the object it sits on, one frame at a time. AffectByTile
 * receives the current tile; when the tile type changes it resets the timer and acceleration,
 * undoes the previous tile in OnExitTile and then sets up the new one in OnEnterTile. Setup spawns
 * enter and continuous effects under owner sockets, picks a z-acceleration curve by current speed,
 * and copies horizontal and vertical movement data. While the object stays on the tile, the z
 * acceleration follows that curve over time. LateUpdate undoes everything when no tile was
 * reported since the previous LateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class ssThemeTrackFunctionTileEffect : MonoBehaviour
{
	/// <summary>
	/// Object whose velocity, sockets and horizontal move type the tile drives; Start fills it from
	/// the same GameObject if it is still unset.
	/// </summary>
	protected PhysicalObject owner;
	
    /// <summary>
    /// Tile from the previous AffectByTile call, compared by tileType to detect a new kind of tile,
    /// and cleared by LateUpdate when no tile was reported.
    /// </summary>
    protected ssThemeTrackTilePhysicalMaterial lastFrameTile;
    /// <summary>
    /// Holds the reported tile only while AffectByTile and the enter handlers run; it is null again
    /// afterwards.
    /// </summary>
    protected ssThemeTrackTilePhysicalMaterial thisFrameTile;

    /// <summary>
    /// x comes from the tile's horizontal parameters on entry; z is sampled again from zSpeedCurve
    /// on every call while on the tile.
    /// </summary>
    protected ssVehicle.CryptVector acceleration = new ssVehicle.CryptVector();
    public float AcceZ{ get { return acceleration.z; }}
    public float AcceX{ get { return acceleration.x; }}

    /// <summary>
    /// Taken from the enter effect matched on entry and sampled by seconds spent on the tile.
    /// </summary>
    protected AnimationCurve zSpeedCurve;
    protected GameObject enterVfx;
    protected List< GameObject > continuousVfx;
	
    protected AnimationCurve rotationSpeedCurve;
    public AnimationCurve RotationSpeedCurve{ get { return rotationSpeedCurve; }}

    protected ssThemeTrackTilePhysicalMaterial.MoveVerticalPath[] verticalPathArray;
    public ssThemeTrackTilePhysicalMaterial.MoveVerticalPath[] VerticalPathArray{ get { return verticalPathArray; }}

    protected AnimationCurve landVerticalPath;
    public AnimationCurve LandVerticalPath{ get { return landVerticalPath; }}

    /// <summary>
    /// Seconds spent on the current tile type, reset to zero on every change of type.
    /// </summary>
    protected FloatCrypto duration = new FloatCrypto(0f);
    /// <summary>
    /// Set when a tile was reported since the last LateUpdate; LateUpdate reads it and clears it.
    /// </summary>
    protected BoolCrypto affectThisFrame = new BoolCrypto(false);

    /// <summary>
    /// Only gates spawning of effects; the z curve and the horizontal and vertical data still apply
    /// when it is false.
    /// </summary>
    public bool PlayTileEff = true;
    private void Start()
    {
        if( owner == null )
        {
            owner = GetComponent< PhysicalObject >();
        }
    }

    public void AffectByTile( ssThemeTrackTilePhysicalMaterial _tile )
    {
        thisFrameTile = _tile;
        // A null tile or a different tileType counts as a change, so two tile objects of the same
        // type keep the running effect and its timer. Reset runs first so the horizontal
        // acceleration set by OnEnterTile survives, and OnExitTile runs before OnEnterTile because
        // it nulls the curves the new tile sets. With a null tile only the exit has any effect.
        if( thisFrameTile == null ||
            lastFrameTile == null ||
            thisFrameTile.tileType != lastFrameTile.tileType )
        {
            Reset();
            OnExitTile();
            OnEnterTile();
        }
        
        if( thisFrameTile )
        {
            // The curve is sampled before the timer advances, so the entry frame reads the curve
            // at 0 and the next frame at one deltaTime.
            CurveChangeZSpeed();
            duration.Value += Time.deltaTime;
            affectThisFrame.Value = true;
        }
        
		lastFrameTile = thisFrameTile;
        thisFrameTile = null;
    }

    private void LateUpdate()
    {
        // No tile reported since the last LateUpdate while one was active means the object left
        // the tiles, so the effects are undone here.
        if( !affectThisFrame.Value &&
            lastFrameTile != null )
        {
            Reset();
            OnExitTile();
            lastFrameTile = null;
        }
        
        affectThisFrame.Value = false;
    }
    #region Processor

    protected void Reset()
    {
        acceleration.Reset();

        duration.Value = 0f;
    }

    protected void OnEnterTile()
    {
        if( owner &&
            thisFrameTile != null )
        {
            // Enter Vfx/Se
            {
                if( thisFrameTile.enterEffectArray != null )
                {
                    ssThemeTrackTilePhysicalMaterial.EnterTileEffect effectFound = null;
                    // Speed is expressed as a fraction of max forward speed, or 1 when max speed
                    // is not positive. The first entry whose speedFactor does not exceed it wins,
                    // so order matters: with factors 0.8, 0.5, 0 and a ratio of 0.6, the 0.5 entry
                    // is picked.
                    float curSpeed = owner.GetMaxSpeedZ() > 0f ? owner.GetVelocity().z / owner.GetMaxSpeedZ() : 1f;
                    for( int i = 0, num = thisFrameTile.enterEffectArray.Length; i < num; ++i )
                    {
                        ssThemeTrackTilePhysicalMaterial.EnterTileEffect tileEffect = thisFrameTile.enterEffectArray[ i ];
                        if( tileEffect != null &&
                            tileEffect.speedFactor <= curSpeed )
                        {
                            effectFound = tileEffect;
                            break;
                        }
                    }
                    
                    if( effectFound != null )
                    {
                        // The curve is taken even when PlayTileEff is off; with no matching entry,
                        // zSpeedCurve stays null and z acceleration keeps the value Reset gave it.
                        zSpeedCurve = effectFound.accCurve;
                        GameObject template = effectFound.vfx;
                        enterVfx = PlayTileEff ? PlayEff( effectFound.socketName, effectFound.vfx ) : null;
                        if( enterVfx )
                        {
                            // The enter effect is hidden after its longest particle system
                            // duration; a zero duration leaves it on until exit.
                            float duration = 0f;
                            ParticleSystem[] particleSystemArray = enterVfx.GetComponentsInChildren< ParticleSystem >();
                            if( particleSystemArray != null )
                            {
                                foreach( ParticleSystem ps in particleSystemArray )
                                {
                                    duration = Mathf.Max( duration, ps.duration );
                                }
                            }
                            
                            if( duration > 0f )
                            {
                                Invoke( "HideEnterVfx", duration );
                            }
                        }
                    }
                }
            }
            
            // Continuous Vfx/Se
            {
                if( thisFrameTile.continuousEffectArray != null &&
                    PlayTileEff )
                {
                    for( int i = 0, num = thisFrameTile.continuousEffectArray.Length; i < num; ++i )
                    {
                        ssThemeTrackTilePhysicalMaterial.ContinuousEffect tileVfx = thisFrameTile.continuousEffectArray[ i ];
                        GameObject socketVfx = PlayEff( tileVfx.socketName, tileVfx.vfx );
                        if( socketVfx )
                        {
                            // Created on first use; spawned objects are kept so OnExitTile can
                            // switch them off.
                            if( continuousVfx == null )
                            {
                                continuousVfx = new List< GameObject >();
                            }
                            continuousVfx.Add( socketVfx );
                        }
                    }
                }
            }
            
            // Get horizontal accelrate, rotation speed
            if( thisFrameTile.horizontalMoveParam != null )
            {
                // Without horizontal parameters, acceleration.x keeps the value Reset gave it and
                // the move type stays as OnExitTile restored it.
                acceleration.x = thisFrameTile.horizontalMoveParam.horizontalAcc;
                rotationSpeedCurve = thisFrameTile.horizontalMoveParam.rotationSpeedCurve;
                owner.SetHorizontalMoveType( thisFrameTile.horizontalMoveParam.horizontalMoveType );
            }
            
            // Get vertical curve
            verticalPathArray = thisFrameTile.moveVerticalPath;
            landVerticalPath = thisFrameTile.landVerticalMovePath;
        }
    }

    protected void OnExitTile()
    {
        // Does nothing when no tile was active, as on the very first entry.
        if( lastFrameTile != null )
        {
            // Enter Vfx/Se
            if( enterVfx )
            {
                // Effects are deactivated, not destroyed, so PlayEff can find and reuse them by
                // name on the next entry.
                enterVfx.SetActiveRecursively( false );
                enterVfx = null;
            }
            
            // Continuous Vfx/Se
            if( continuousVfx != null )
            {
                foreach( GameObject go in continuousVfx )
                {
                    go.SetActiveRecursively( false );
                }
                continuousVfx.Clear();
            }
            
            // Set to null
            zSpeedCurve = null;
            verticalPathArray = null;
            landVerticalPath = null;
            rotationSpeedCurve = null;
            if( owner )
            {
                owner.ResetHorizontalMoveType();
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from OnEnterTile; it only deactivates the object and leaves
    /// enterVfx set for OnExitTile.
    /// </summary>
    protected void HideEnterVfx()
    {
        if( enterVfx )
        {
            enterVfx.SetActiveRecursively( false );
        }
    }

    protected GameObject PlayEff( string _socketName, GameObject _template )
    {
        GameObject obj = null;
        
        if( _template )
        {
            // An empty socket name means the owner's root transform; otherwise the socket is found
            // with Transform.Find, and a missing socket makes the method return null.
            Transform tm = _socketName == string.Empty ? owner.CachedTM : owner.CachedTM.Find( _socketName );
            if( tm )
            {
                // find components
                Transform tr = tm.Find(_template.name);
                if (tr)
                {
                    obj = tr.gameObject;
                }
                else
                {
                    obj = ssGameWorld.Clone( _template, tm );
                    // Renamed to the template's name so the lookup above finds it next time.
                    obj.name = _template.name;
                }
                obj.SetActiveRecursively(true);
                
                obj.transform.localPosition = Vector3.zero;
            }
        }
        
        return obj;
    }
    #endregion

    #region Effects
    // change z-speed value by a curve
    private void CurveChangeZSpeed()
    {
        if( zSpeedCurve != null )
        {
            // Example: after 0.5 s on the tile, acceleration.z becomes the curve's value at 0.5.
            float diffValue = zSpeedCurve.Evaluate( duration.Value );
            
            acceleration.z = diffValue;
        }
    }
    #endregion
}
