using System;
using UnityEngine;

/// <summary>
/// The graphics quality level and what each level allows (particle share, layer culling
/// distances). Lives on the GFX/ssGFXQuality prefab; the ssGFXQualitySelector on the same prefab
/// picks the starting level and follows the game's phases. A level the player chose is kept in
/// PlayerPrefs.
/// </summary>
public class ssGFXQuality : MonoBehaviour
{
    public enum EQualityLevel
    {
        QL_VeryLow = 0,
        QL_Low = 1,
        QL_Medium = 2,
        QL_Middle = QL_Medium,
        QL_High = 3,
        QL_VeryHigh = 4,
    }

    [Serializable]
    public class Settings
    {
        /// <summary>Share (0..1) of the boost particles that are shown.</summary>
        public float BoostParticleRate = 1f;
        /// <summary>Culling distance per layer (0: the camera's far plane).</summary>
        public float[] LayerCullDistances = new float[32];
    }

    public const string PrefsKey = "GFXQualityLevel";

    private static ssGFXQuality instance;

    public static ssGFXQuality Instance
    {
        get { return instance; }
    }

    /// <summary>Settings by level (index = level).</summary>
    public Settings[] LevelSettings;

    private EQualityLevel currentLevel = EQualityLevel.QL_Medium;
    private ssGFXQualitySelector selector;
    private Settings fallback = new Settings();

    public EQualityLevel CurrentLevel
    {
        get { return currentLevel; }
        set
        {
            currentLevel = value;
            PlayerPrefs.SetInt(PrefsKey, (int)value);
            ApplyLayerCullingSetting();
        }
    }

    public Settings CurSetting
    {
        get
        {
            int index = (int)currentLevel;
            if (LevelSettings != null && LevelSettings.Length > 0)
            {
                return LevelSettings[Mathf.Clamp(index, 0, LevelSettings.Length - 1)];
            }
            return fallback;
        }
    }

    /// <summary>
    /// Becomes the instance, takes the saved level or the selector's starting level, and starts
    /// the selector.
    /// </summary>
    public void Initialize()
    {
        instance = this;
        selector = GetComponent<ssGFXQualitySelector>();
        if (PlayerPrefs.HasKey(PrefsKey))
        {
            currentLevel = (EQualityLevel)PlayerPrefs.GetInt(PrefsKey);
        }
        else if (selector != null)
        {
            currentLevel = selector.InitQuality;
        }
        if (selector != null)
        {
            selector.Initialize();
        }
    }

    /// <summary>
    /// Forgets the saved level and starts again from the selector's choice.
    /// </summary>
    public void ReInitialize()
    {
        PlayerPrefs.DeleteKey(PrefsKey);
        Initialize();
        ApplyLayerCullingSetting();
    }

    public void Tick()
    {
        if (selector != null)
        {
            selector.Tick();
        }
    }

    public void OnEnterGameMode()
    {
        if (selector != null)
        {
            selector.OnEnterGameMode();
        }
        ApplyLayerCullingSetting();
    }

    public void OnExitGameMode()
    {
        if (selector != null)
        {
            selector.OnExitGameMode(CurSetting);
        }
    }

    public void OnAppPause(bool pause)
    {
        if (selector != null)
        {
            selector.OnAppPause(pause);
        }
    }

    /// <summary>
    /// Gives every camera the layer culling distances of the current level.
    /// </summary>
    public void ApplyLayerCullingSetting()
    {
        float[] distances = CurSetting.LayerCullDistances;
        if (distances == null)
        {
            return;
        }
        Camera[] cameras = Camera.allCameras;
        for (int i = 0; i < cameras.Length; i++)
        {
            float[] copy = new float[32];
            Array.Copy(distances, copy, Math.Min(32, distances.Length));
            cameras[i].layerCullDistances = copy;
        }
    }
}
