/*
 * Any press or release on this object unpauses the current help, if a help root exists.
 */
using UnityEngine;

public class ClickMessage : MonoBehaviour
{
    private void OnPress(bool isPressed)
    {
        HelpRoot help = ssHelpManager.HelpRootCom;
        if(help == null)
        {
            return;
        }

        help.StopPause();
    }
}
