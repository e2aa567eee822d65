/*
 * Builds the help list once in Awake from numbered localization keys, one row per MenuHelpTitle1,
 * MenuHelpTitle2 and so on, each with its matching MenuHelpTips text. Close returns to the
 * settings state.
 */
using UnityEngine;

public class MenuHelp : MenuComponent<MenuHelp>
{
	public GameObject m_Grid;

	public override void RebuildWidget()
	{}

	private void Awake()
	{
		// Localization.Get gives back the key itself when it has no entry, so a result equal to
		// the key ends the list; at most 100 entries are built.
		for( int i = 0; i < 100; i++ )
		{
			string localString = Localization.instance.Get( "MenuHelpTitle" + ( i + 1 ).ToString() );
			if( localString == "MenuHelpTitle" + ( i + 1 ).ToString() )
			{
				break;
			}
			else
			{
				GameObject go = Instantiate( Resources.Load( "UI/Normal/ItemHelp" ) )as GameObject;
				go.transform.parent = m_Grid.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;

				// Row names count down: entry 1 is named "100", entry 2 "99" and so on.
				go.name = ( 100 - i ).ToString();

				go.transform.Find( "Title" ).GetComponent<UILabel>().text = Localization.instance.Get( "MenuHelpTitle" + ( i + 1 ).ToString() );
				go.transform.Find( "Tips" ).GetComponent<UILabel>().text = Localization.instance.Get( "MenuHelpTips" + ( i + 1 ).ToString() );
			}
		}
	}

	void Close()
	{
		ViewGarage.Instance.SetUIState( ViewGarage.UIState.SETTING );
	}
}
