/*
 * Drives a sea NPC vessel that keeps a spray effect running while alive, calls DestroyNPCCar on
 * itself when a non-ghost player vehicle or a shell flagged destroyNpc hits it, and sets its pitch
 * target from its height on the water. ProcessHit hands shells to the shell's TryDestroyNpc and
 * all other targets to CollideByPlayerVehicle. The hasBeenCut flag, set by OnCut and cleared by
 * Init, decides whether that player collision also damages the player.
 */
using UnityEngine;

public class ssNpcShip : ssStreeringNpcVehicle
{
    public GameObject spindriftEff;

    private BoolCrypto hasBeenCut = new BoolCrypto(false);

    protected override void Start()
    {
        base.Start();
        this.ForceNoUnityCollision.Value = true;
        this.EnableAutoRecycle = true;
        this.EnableUpdateCompass = false;
	}

    public override void Init()
	{
        base.Init();

        if (spindriftEff) spindriftEff.SetActiveRecursively(true);

        hasBeenCut.Value = false;
	}

    public override void OnCut()
    {
        base.OnCut();

        hasBeenCut.Value = true;
    }

    public void CollideByPlayerVehicle(ssPlayerVehicle _player)
    {
        // A cut ship is still destroyed on contact but deals no damage; a hit target that is not a
        // player vehicle arrives here as null and is ignored.
        if(!bNormalDestroied && _player && (bool)_player && !_player.GhostMode)
        {
            DestroyNPCCar(2, false, false, DestroyType.EDT_NORMAL);
            if (!hasBeenCut.Value)
            {
                _player.ThemeTrackApplyDamage(GetConfig<ssStreeringNpcConfig>().collisionDamage, 0f, this.CachedGO, this.CachedGO, DamageType.THEME_TRACK_STATUE);
            }
        }
    }

    public void CollideByShell(dfIcecream _shell)
    {
        if (!bNormalDestroied && _shell && _shell.destroyNpc)
            DestroyNPCCar(2, false, false, DestroyType.EDT_NORMAL);
    }

    public override void DestroyNPCCar(float delay = 2.0f, bool NeedFire = false, bool NeedOther = false, DestroyType type = DestroyType.EDT_NORMAL, bool bForceEffect = false)
    {
        if (spindriftEff) spindriftEff.SetActiveRecursively(false);
    
        base.DestroyNPCCar(delay, NeedFire, NeedOther, type, bForceEffect);
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        dfIcecream shell = hitTarget as dfIcecream;
        if (shell)
        {
            shell.TryDestroyNpc(this);
        }
        else
        {
            CollideByPlayerVehicle(hitTarget as ssPlayerVehicle);
        }

        return base.ProcessHit(Index, hitTarget, ref distance, face, ref hitObj);
    }

    protected override void PostMoveSea()
    {
        base.PostMoveSea();

        Vector3 pos = this.Position;

        // Mathf.Lerp clamps its factor, so at y -1.4 or lower the target is 5 and at -1.05 it is
        // 0.5; from -0.7 upward the second branch runs from -3 down to -8, reached at y 0.3.
        if (!bJumping && pos.y < -0.7f)
        {
            DestPitch = -Mathf.Lerp(-5, 4, (pos.y + 1.4f) / 0.7f);
        }
        else if (!bJumping)
        {
            DestPitch = -Mathf.Lerp(3, 8, pos.y + 0.7f);
        }
    }
}
