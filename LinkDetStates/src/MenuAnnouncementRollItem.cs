/*
 * Holds the title and content labels of one announcement entry, which MenuAnnouncementRoll._Show
 * fills in.
 */
using UnityEngine;

public class MenuAnnouncementRollItem : MonoBehaviour 
{
    public UILabel Title;
    public UILabel Content;
}
