/*
 * A car click switches to normal start mode and opens the garage.
 */
using Protocol;

public class MenuCarClick : MenuComponent<MenuCarClick>
{
    public override void RebuildWidget()
    {
    }

    void OnClickCar()
    {
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }
}
