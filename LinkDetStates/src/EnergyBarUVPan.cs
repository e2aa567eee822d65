/*
 * Shows a two-section energy bar by panning the texture offset of each section's material, from
 * 0.5 when empty to 0 when full. Positions below 0.3 fill section 0 and positions from 0.3 to 1
 * fill section 1. Crossing 0.3 or 0.6 plays animations and effects and calls tutorial hooks.
 * Setting EnergyFull to true locks the bar in its full look until it is set false. Start caches
 * materials and animations, hides the bar, and only then sets Inited, which every public method
 * except OnStartGiant checks.
 */
using UnityEngine;
using System.Collections;

public class EnergyBarUVPan : MonoBehaviour
{
    private const float FirstStagePos = 0.3f;
    private const float SecondStagePos = 0.6f;

    private Material[] mats;
    public Renderer[] renders;
    private Animation[] anims;
    private int sections;
    private bool passedPositive;
    public Renderer outCircle;
    private Material circleMat;
    public Color initialColor;
    public Color finalColor;
    public Color fullColor;

    public GameObject effect_01;
    public GameObject effect_02;
    public GameObject effect_03;
    public GameObject effect_04;
    public Transform barPos;

    public float delay_01 = 2.0f;
    public float delay_02 = 2.0f;

    private GameObject flyEffect;

    private bool canGiant = false;
    private float curPos = 0.0f;
    private bool Inited = false;
    private bool energyFull;

    void Start()
    {
        IniEnergyData();

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            flyEffect = MenuComponent<MenuInGame>.Instance.barEffect;
        }

        // These two calls return at once, because Inited is still false at this point.
        ClearColor();
        SetBarPos(0f);
        gameObject.SetActiveRecursively(false);        
        Inited = true;
    }

    public void ShowEnergyBar(bool bShow)
    {
        if (!Inited)
        {
            return;
        }

        gameObject.SetActiveRecursively(bShow);

        resetScale();
        // With the fill below the first stage, the bar is reset to its empty colors whether it is
        // being shown or hidden.
        if (curPos < FirstStagePos)
        {
            ClearColor();
        }
        else if (bShow)
        {
            if (energyFull)
            {
                effect_01.SetActiveRecursively(false);
                effect_02.SetActiveRecursively(false);
                effect_03.SetActiveRecursively(true);
                effect_04.SetActiveRecursively(false);
            }
            else
            {
                effect_02.SetActiveRecursively(false);
                effect_03.SetActiveRecursively(false);
                effect_04.SetActiveRecursively(false);
                mats[0].SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                anims[0].Play();
                effect_01.SetActiveRecursively(true);

                if (gameObject.active)
                {
                    StartCoroutine(SetObjActive(effect_01, false, delay_01));
                }
            }

            // Running the setter with the current value replays the full-bar animations and
            // effects when the bar is full.
            EnergyFull = energyFull;
        }

        if (energyFull)
        {
            SetFullColor();
        }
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
            // canGiant is set only by the EnergyFull setter, so this reset runs the first time the
            // bar drains to empty after a full state is switched off.
            if (canGiant && pos <= 0.01)
            {
                ClearColor();
            }

            int curMat;
            float prog = 0.0f;
            if (pos >= FirstStagePos)
            {
                curMat = 1;
                // For example pos 0.65 gives prog (0.65 - 0.3) / 0.7 = 0.5 and an offset of 0.25
                // on section 1.
                prog = (pos - FirstStagePos) / (1.0f - FirstStagePos);
            }
            else
            {
                // For example pos 0.15 gives prog 0.5 and an offset of 0.25 on section 0.
                prog = pos / FirstStagePos;
                curMat = 0;
            }

            mats[curMat].SetTextureOffset("_MainTex", new Vector2(0.5f - prog / 2, 0.0f));

            // A rise past 0.3 is found by comparing the stored previous position; section 0 is
            // forced fully filled, because a single jump may skip its final offsets.
            if (curPos < FirstStagePos && pos >= FirstStagePos)
            {
                passedPositive = !passedPositive;
                // Offset 0 is the fully filled end of the 0.5-to-0 range.
                mats[0].SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                anims[0].Play();
                effect_01.SetActiveRecursively(true);

                // The coroutine hides effect_01 after delay_01 seconds; it is started only while
                // the object is active, because Unity cannot start coroutines on an inactive
                // object.
                if (gameObject.active)
                {
                    StartCoroutine(SetObjActive(effect_01, false, delay_01));
                }

                MenuTutorialCombo.OnEnergy30();
            }

            if (curPos < SecondStagePos && pos >= SecondStagePos)
            {
                // flyEffect is assigned only when a MenuInGame instance existed at Start.
                flyEffect.SetActiveRecursively(true);
                MenuTutorialCombo.OnEnergy60();
            }

            // Falling back under 0.3 empties section 1 and returns the circle to its initial
            // color.
            if (curPos >= FirstStagePos && pos < FirstStagePos)
            {
                passedPositive = !passedPositive;
                mats[1].SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
                anims[0].Play("Energy_Flick01_B");
                anims[1].Play("Energy_Flick02_B");
                circleMat.SetColor("_Color", initialColor);
            }

            // Stored only after the threshold checks, so every check compares the previous value
            // with the new one.
            curPos = pos;
        }
        else
        {
            // While full, the given position is ignored and only the tutorial hook is called.
            MenuTutorialCombo.OnEnergyFull();
        }
    }

    public void ClearColor()
    {
        if (!Inited)
        {
            return;
        }

        passedPositive = false;
        mats[1].SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
        mats[1].SetColor("_Color", initialColor);
        mats[0].SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
        mats[0].SetColor("_Color", initialColor);
        circleMat.SetColor("_Color", initialColor);
        effect_01.SetActiveRecursively(false);
        effect_02.SetActiveRecursively(false);
        effect_03.SetActiveRecursively(false);
        effect_04.SetActiveRecursively(false);

        canGiant = false;
    }

    /// <summary>
    /// Setting false only stores the flag; setting true shows both sections full, sets curPos to 1
    /// and applies the full color 0.4 seconds later.
    /// </summary>
    public bool EnergyFull
    {
        set
        {
            energyFull = value;
            if (value)
            {
                mats[0].SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                mats[1].SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                anims[0].Play("Energy_Flick01_02");
                anims[1].Play("Energy_Flick02");
                circleMat.SetColor("_Color", finalColor);

                effect_02.SetActiveRecursively(true);
                effect_03.SetActiveRecursively(true);
                if (gameObject.active)
                {
                    StartCoroutine(SetObjActive(effect_03, false, delay_02));
                }

                flyEffect.SetActiveRecursively(true);

                canGiant = true;
                curPos = 1f;

                Invoke("SetFullColor", 0.4f);
            }
        }
    }

    private void PlaySectionEffect(int index)
    {
        anims[index].Play();
    }

    private void IniEnergyData()
    {
        circleMat = outCircle.material;
        circleMat.SetColor("_Color", initialColor);

        sections = renders.Length;
        if (sections > 0)
        {
            // The rest of the class indexes mats and anims at 0 and 1, so renders needs at least
            // two entries; with none, both arrays stay null.
            mats = new Material[sections];
            anims = new Animation[sections];
            
            for (int i = 0; i < sections; i++)
            {
                // Renderer.material returns this renderer's own material instance, so offset and
                // color changes affect only this bar.
                mats[i] = renders[i].material;
                anims[i] = renders[i].GetComponent<Animation>();
            }
        }
    }

    public void OnStartGiant()
    {
        effect_02.SetActiveRecursively(false);
        effect_03.SetActiveRecursively(false);
        effect_04.SetActiveRecursively(true);
    }

    IEnumerator SetObjActive(GameObject obj, bool active = false, float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActiveRecursively(active);
    }

    private void resetScale()
    {
        for (int i = 0; i < sections; i++)
        {
            renders[i].transform.localScale = Vector3.one;
        }
    }

    public void SetFullColor()
    {
        if (!Inited)
        {
            return;
        }
      
        mats[0].SetColor("_Color", fullColor);
        mats[1].SetColor("_Color", fullColor);
    }
}
