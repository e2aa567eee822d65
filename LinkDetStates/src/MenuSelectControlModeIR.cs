using System;
using UnityEngine;

/// <summary>
/// Item-race control layout picker: steering wheel on the right, on the left, or two buttons.
/// The choice is stored at once (irItemRaceInfo.bEnableLeftHand); the callback runs when the
/// picker closes.
/// </summary>
public class MenuSelectControlModeIR : MonoBehaviour
{
    public UICheckbox m_RightHand;
    public UICheckbox m_LeftHand;
    public UICheckbox m_TwoButton;

    /// <summary>
    /// At most one picker exists at a time. IsShow is true while it does.
    /// </summary>
    private static MenuSelectControlModeIR m_Instance = null;
    private Action m_OnClose;

    public static bool IsShow
    {
        get { return m_Instance != null; }
    }

    public static void Create(Action onClose)
    {
        // Any open picker is closed first, and its own onClose callback runs before the new one is
        // made.
        CloseMenu();
        GameObject go = Instantiate(Resources.Load("UI/ItemRace/MenuSelectControlModeIR")) as GameObject;
        // When the prefab fails to load, no picker is shown and m_Instance stays null from
        // CloseMenu.
        if (go == null)
        {
            return;
        }
        go.transform.parent = ViewGarage.Instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, -15);
        m_Instance = go.GetComponent<MenuSelectControlModeIR>();
        // When the prefab lacks this component, m_Instance is null and IsShow reports false.
        if (m_Instance != null)
        {
            m_Instance.m_OnClose = onClose;
            m_Instance.Refresh();
        }
    }

    void Refresh()
    {
        // All three boxes are set from one value, so exactly one is checked.
        irItemRaceInfo.enumLeftHandSetting setting = irItemRaceInfo.bEnableLeftHand;
        SetChecked(m_RightHand, setting == irItemRaceInfo.enumLeftHandSetting.RightHand);
        SetChecked(m_LeftHand, setting == irItemRaceInfo.enumLeftHandSetting.LeftHand);
        SetChecked(m_TwoButton, setting == irItemRaceInfo.enumLeftHandSetting.TwoButton);
    }

    static void SetChecked(UICheckbox box, bool value)
    {
        // A missing box is skipped, so a layout without one of the buttons still refreshes.
        if (box != null)
        {
            box.isChecked = value;
        }
    }

    void Select(irItemRaceInfo.enumLeftHandSetting setting)
    {
        // The setting is written at once, not when the picker closes. Closing cannot undo it.
        irItemRaceInfo.bEnableLeftHand = setting;
        Refresh();
    }

    void OnRightHand()
    {
        Select(irItemRaceInfo.enumLeftHandSetting.RightHand);
    }

    void OnLeftHand()
    {
        Select(irItemRaceInfo.enumLeftHandSetting.LeftHand);
    }

    void OnTwoButton()
    {
        Select(irItemRaceInfo.enumLeftHandSetting.TwoButton);
    }

    void OnClose()
    {
        CloseMenu();
    }

    public static void CloseMenu()
    {
        if (m_Instance == null)
        {
            return;
        }
        // The callback is read before the object is destroyed and invoked after m_Instance is
        // cleared. A callback that calls Create or IsShow sees no open picker.
        Action onClose = m_Instance.m_OnClose;
        NGUITools.Destroy(m_Instance.gameObject);
        m_Instance = null;
        if (onClose != null)
        {
            onClose();
        }
    }
}
