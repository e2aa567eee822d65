/*
 * Watches a comic animation on its own object. Once it stops, the component tells whichever screen
 * is waiting that the comic is over and unlocks the garage UI state.
 */
using UnityEngine;

//幻灯片
public class ViewLoadingComic : MonoBehaviour 
{
    Animation LoadingDWComic;
    bool hasPlayAnimation = false;

    public void PlayOver()
    {
        hasPlayAnimation = true;
        // The loading scene takes priority. The garage's drift-world menu is notified only when no
        // ViewLoading object exists.
        if (GameObject.Find("ViewLoading") != null)
        { 
            
            LoadingScene loading = GameObject.Find("ViewLoading").GetComponent<LoadingScene>();
            loading.m_IsShowComicOver = true;
            
        }
        else if (ViewGarage.Instance != null && ViewGarage.Instance.GetComponentInChildren<dwMenuDriftWorld>() != null)
        {
            Debug.Log("m_MenuDriftWorld.m_IsShowComicOver");
            dwMenuDriftWorld menuWorld = ViewGarage.Instance.GetComponentInChildren<dwMenuDriftWorld>();
            menuWorld.m_IsShowComicOver = true;
        }

        if (ViewGarage.Instance != null)
        {
            ViewGarage.Instance.UIStateLock = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        if (null == this.LoadingDWComic)
        {
            this.LoadingDWComic = this.gameObject.GetComponent<Animation>();
        }

        hasPlayAnimation = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.LoadingDWComic && this.LoadingDWComic.isPlaying == false)
        {
            // The flag makes PlayOver run only once, even though the animation stays stopped on
            // later frames.
            if (hasPlayAnimation == false)
            {
                this.PlayOver();
            }
        }
    }
}
