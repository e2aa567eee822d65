/// <summary>
/// Tutorial steps; a step's name is its PlayerPrefs key and HelpRoot pause key.
/// </summary>
public enum HelpStepType
{
    EST_GETCOIN,
}
