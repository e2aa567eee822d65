/*
 * Runs tutorial help panels held as named children of this object, which Start places at the game
 * UI's position. HelpPause shows one panel and pauses the game; StopPause hides it, resumes play
 * and runs the stored callback once. Each finished panel lowers helpCount, and reaching zero marks
 * help finished in PlayerPrefs and on both managers, then destroys the root.
 */
using UnityEngine;

public class HelpRoot : MonoBehaviour {

	private Transform thisTrans;
	private GameObject activeHelp;
	private int helpCount;
	private Vector3 gameUIPos = Vector3.zero;
	private string[] specialName = new string[]{"LeftButton", "RightButton", "ChangeView"};
	private delegatePauseCallback mPauseCallBack;

    public static bool InHelpAndPaused = false;

	public int HelpCount
	{
		get 
		{
			return helpCount;
		}
		set
		{
			helpCount = value;
		}
	}
		
	public GameObject ActiveHelp
	{
		get
		{
			return activeHelp;
		}
		set
		{
			activeHelp = value;
		}
	}

	void Start () 
	{
		thisTrans = transform;
		gameUIPos = ssGameWorld.Instance.GameUI.transform.position;
		thisTrans.position = gameUIPos;

        StartHelp();
	}

    public bool HelpPause(string tempName, delegatePauseCallback callback = null)
	{
        // Stored even when no panel opens, replacing any earlier callback.
        mPauseCallBack = callback;

		foreach (Transform child in thisTrans) 
		{		
			// Opens only when no panel is showing, and saves the name to PlayerPrefs as seen.
			if(child.name == tempName && activeHelp == null)
			{
                child.gameObject.SetActiveRecursively(true);
                activeHelp = child.gameObject;
                PlayerPrefs.SetInt(tempName, 1);

                ssGame.Instance.SetPause(true);
				return true;
			}
		}
		
		return false;
	}

	private void DestoryHelp()
	{
		PlayerPrefs.SetInt("HelpFinished", 1);
		ssGameWorld.Instance.ScoreMgr.HelpFinished = true;
		ssGameWorld.Instance.BufferMgr.HelpFinished = true;
		Object.Destroy(gameObject, 0.1f);
	}

	private void StartHelp()
	{
		foreach (Transform child in thisTrans) 
		{
			for(int i = 0; i < specialName.Length; i ++)
			{
				if(child.name == specialName[i])
				{
                    child.gameObject.SetActiveRecursively(true);
				}
			}
		}

		ssGameWorld.Instance.ScoreMgr.HelpFinished = false;
		ssGameWorld.Instance.BufferMgr.HelpFinished = false;
	}

	public bool HelpNoPause(string helpName)
	{
		foreach (Transform child in thisTrans) 
		{		
			if(child.name == helpName)
			{
                activeHelp = child.gameObject;
                PlayerPrefs.SetInt(helpName, 1);
			}
		}

		if(activeHelp != null)
		{

			Object.Destroy(activeHelp);
			activeHelp = null;
			helpCount --;
			// Example: with HelpCount set to 3, the third finished panel ends help; left at 0, the
			// first one does.
			if(HelpCount <= 0)
			{
				DestoryHelp();
			}
			return true;
		}
	
		return false;
	}

	public void StopPause()
	{
		if(activeHelp != null)
		{
			activeHelp.GetComponent<HelpFrameAnim>().SlowDestroy();
            activeHelp = null;
			helpCount --;
			if(helpCount <= 0)
			{
                DestoryHelp();
			}	
		}

		// Resumes play even when no panel was active.
		ssGame.Instance.SetPause(false);
		
		if(mPauseCallBack!=null)
		{
			mPauseCallBack();
			mPauseCallBack = null;
		}
	}
}
