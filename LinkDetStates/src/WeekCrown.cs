/*
 * Two rank-reward popups, one for the relay mode and one for the star mode. Each Init hides the
 * garage vehicle and picks its crown sprite and congratulation text by the rank passed in. Three
 * seconds later it destroys itself, shows the vehicle again and opens its mode's week rank menu.
 */
using UnityEngine;

public class WeekCrownRelay : MonoBehaviour
{
    public UISprite crown;
    public UILabel desc;

    public void Init(int lastRank)
    {
        Garage.ShowHideVehicle(false);

        crown.spriteName = "CrownDF" + lastRank.ToString();
        desc.text = Localization.instance.Get(string.Format("RelayCrownCongratulation{0}", lastRank));

        // Invoke finds GotoWeekResult by name, so renaming that method silently stops the timed
        // close.
        Invoke("GotoWeekResult", 3f);
    }

    private void GotoWeekResult()
    {
        NGUITools.Destroy(gameObject);
        Garage.ShowHideVehicle(true);

  

        MenuComponent<MenuWeekResultRelay>.Instance.ShowWeekRank();
    }
}

public class WeekCrownStar : MonoBehaviour
{
    public UISprite crown;
    public UILabel desc;
    public UISprite StarMode;
    public void Init(int lastRank)
    {
        Garage.ShowHideVehicle(false);

        crown.spriteName = "CrownStar" + lastRank.ToString();
        desc.text = Localization.instance.Get(string.Format("StarCrownCongratulation{0}", lastRank));
        
        Protocol.PlayerVisibleBaseInfo serverInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        ///上周记录模式
        if (serverInfo.stStarModeRecord.bScoreTypeLastWeek == 2)
        {
            StarMode.spriteName = "StarModeNitro" + lastRank.ToString();
        }
        else
        {
            StarMode.spriteName = "StarModeCombo" + lastRank.ToString();
        }
        
        StarMode.MakePixelPerfect();
        Invoke("GotoWeekResult", 3f);
    }

    private void GotoWeekResult()
    {
        NGUITools.Destroy(gameObject);
        Garage.ShowHideVehicle(true);



        MenuComponent<MenuWeekResultStar>.Instance.ShowWeekRank();
    }
}
