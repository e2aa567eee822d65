/*
 * Drives a single-section energy bar whose texture offset runs from 1 when empty to 0 when full.
 * Setting EnergyFull to true shows the full-bar effects, plays a flicker animation, pins the
 * offset at full and stops SetBarPos from moving the bar. Setting it false hides all three
 * effects. Start sets Inited before applying EnergyFull false, but the ClearColor and SetBarPos
 * calls before that return early.
 */
using UnityEngine;
using System.Collections;

public class EnergyBarUVPanTCar : MonoBehaviour
{
    public Renderer ProgressBar;
    private Material BarMaterial;
    private Animation BarAnim;
    private bool Inited = false;
    private GameObject flyEffect;
    private float curPos = 0.0f;
    public GameObject FullEffect;
    public GameObject FullBoomEffect;
    public GameObject EmptyBoomEffect;
    public Transform barPos;

    private bool energyFull;

    void Start()
    {
        IniEnergyData();

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            flyEffect = MenuComponent<MenuInGame>.Instance.barEffect;
        }

        ClearColor();
        SetBarPos(0f);
        gameObject.SetActiveRecursively(false);
        Inited = true;   
        EnergyFull = false;
    }

    private void IniEnergyData()
    {
        BarMaterial = ProgressBar.material;
        // The Animation is taken from this object itself, not from the progress bar renderer.
        BarAnim = transform.GetComponent<Animation>();
    }

    public void SetBarPos(float pos)
    {
        if (!Inited)
        {
            return;
        }
        if (!energyFull)
        {
            pos = Mathf.Clamp01(pos);
            // Equals 1 - pos: for example pos 0.25 gives an offset of 0.75, and pos 1 gives 0.
            float prog = - ( pos  - 1f);

            BarMaterial.SetTextureOffset("_MainTex", new Vector2(prog, 0.0f));

            // After Clamp01, pos can reach 1 but not exceed it, so this fires once on each rise to
            // exactly full.
            if (curPos < 1 && pos >= 1f)
            {
                flyEffect.SetActiveRecursively(true);
            }
            
            curPos = pos;
        }

        
    }

    public void ClearColor()
    {
        if (!Inited)
        {
            return;
        }

        FullEffect.SetActiveRecursively(false);
        FullBoomEffect.SetActiveRecursively(false);
        EmptyBoomEffect.SetActiveRecursively(false);

    }

    public void ShowEnergyBar(bool bShow)
    {
        if (!Inited)
        {
            return;
        }

        gameObject.SetActiveRecursively(bShow);

        // Showing a full bar replays the same visuals as setting EnergyFull to true; any other
        // call hides the three effects.
        if (energyFull && bShow)
        {
            FullEffect.SetActiveRecursively(true);
            FullBoomEffect.SetActiveRecursively(true);

            if (gameObject.active)
            {
                // Hides the burst effect after 2 seconds; started only while active, since
                // coroutines cannot start on inactive objects.
                StartCoroutine(SetObjActive(FullBoomEffect, false, 2.0f));
            }
            EmptyBoomEffect.SetActiveRecursively(false);

            BarAnim.Play("Energy_FlickTCar");
            BarMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
        }
        else
        {
            FullEffect.SetActiveRecursively(false);
            FullBoomEffect.SetActiveRecursively(false);
            EmptyBoomEffect.SetActiveRecursively(false);
        }
    }

    public bool EnergyFull
    {
        get
        {
            return energyFull;
        }
        set
        {
            energyFull = value;
            if (value)
            {
                // flyEffect is only touched on the true path, because it may be unassigned if no
                // MenuInGame instance existed at Start.
                flyEffect.SetActiveRecursively(true);
            }

            if (energyFull)
            {
                FullEffect.SetActiveRecursively(true);
                FullBoomEffect.SetActiveRecursively(true);

                if (gameObject.active)
                {
                    StartCoroutine(SetObjActive(FullBoomEffect, false, 2.0f));
                }
                EmptyBoomEffect.SetActiveRecursively(false);

                BarAnim.Play("Energy_FlickTCar");
                BarMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
            }
            else
            {
                FullEffect.SetActiveRecursively(false);
                FullBoomEffect.SetActiveRecursively(false);
                EmptyBoomEffect.SetActiveRecursively(false);
            }
        }
        
    }

    IEnumerator SetObjActive(GameObject obj, bool active = false, float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActiveRecursively(active);
    }

    /// <summary>
    /// Flashes the empty-bar burst for 0.5 seconds; unlike the other public methods it does not
    /// check Inited.
    /// </summary>
    public void ShowEmptyEffect()
    {
        EmptyBoomEffect.SetActiveRecursively(true);

        if (gameObject.active)
        {
            StartCoroutine(SetObjActive(EmptyBoomEffect, false, 0.5f));
        }
    }
}   
