/*
 * Plays a 3-2-1 countdown on one sprite, pulsing the object's scale to 1.5 and back for each
 * digit, then destroys its own GameObject. Start chooses one of two named coroutines by m_Is3S.
 * The plain 3-2-1 run ends by unpausing the game. The other run disables the box collider, adds a
 * "GO" step and then calls the tutorial combo menu. The names passed to CoroutineManager are the
 * same ones ClearCoroutine removes, so the two must stay in step.
 */
using UnityEngine;
using System.Collections;

public class CountDown2 : MonoBehaviour {

	public UISprite sprite;
	public bool m_Is3S;
	// Use this for initialization
	void Start () 
	{
		if (m_Is3S) 
		{
			CoroutineManager.StartCoroutine(CountDownWithoutGo(),"CountDownWithoutGo");
		}
		else
		{
			// This needs a BoxCollider on the same object; otherwise GetComponent returns null and
			// this line throws.
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			CoroutineManager.StartCoroutine(CountDown(),"CountDown");
		}
	}

	/// <summary>
	/// Removes both names, because nothing records which one Start launched.
	/// </summary>
	public void ClearCoroutine()
	{
		CoroutineManager.RemoveCoroutine("CountDown");
		CoroutineManager.RemoveCoroutine("CountDownWithoutGo");
	}

	IEnumerator CountDown()
	{
		sprite.spriteName = "Num_3";
		sprite.MakePixelPerfect();
		// With ignoreTimeScale false the tween follows Time.timeScale, so a slowed or paused game
		// slows the pulse too.
		TweenScale.Begin(this.gameObject,0.1f,new Vector3(1.5f,1.5f,1.5f)).ignoreTimeScale = false;
		yield return 0.1f;

		TweenScale.Begin(this.gameObject,0.1f,Vector3.one).ignoreTimeScale = false;;
		yield return 0.8f;

		sprite.spriteName = "Num_2";
		sprite.MakePixelPerfect ();
		TweenScale.Begin(this.gameObject,0.1f,new Vector3(1.5f,1.5f,1.5f)).ignoreTimeScale = false;
		yield return 0.1f;
		
		TweenScale.Begin(this.gameObject,0.1f,Vector3.one).ignoreTimeScale = false;
		yield return 0.8f;

		sprite.spriteName = "Num_1";
		sprite.MakePixelPerfect ();
		TweenScale.Begin(this.gameObject,0.1f,new Vector3(1.5f,1.5f,1.5f)).ignoreTimeScale = false;
		yield return 0.1f;
		
		TweenScale.Begin(this.gameObject,0.1f,Vector3.one).ignoreTimeScale = false;
		yield return 0.8f;
		
		sprite.spriteName = "Num_GO";
		sprite.MakePixelPerfect ();
		TweenScale.Begin(this.gameObject,0.1f,new Vector3(1.5f,1.5f,1.5f)).ignoreTimeScale = false;
		yield return 0.1f;
		
		TweenScale.Begin(this.gameObject,0.1f,Vector3.one).ignoreTimeScale = false;
		yield return 0.8f;
		
		// start
		OnCountDownGoOver ();
		Destroy(this.gameObject);
	}

    IEnumerator CountDownWithoutGo()
    {
        sprite.spriteName = "Num_3";
        sprite.MakePixelPerfect();
        TweenScale.Begin(this.gameObject, 0.1f, new Vector3(1.5f, 1.5f, 1.5f)).ignoreTimeScale = false;
        yield return 0.1f;

        TweenScale.Begin(this.gameObject, 0.1f, Vector3.one).ignoreTimeScale = false; ;
        yield return 0.8f;

        sprite.spriteName = "Num_2";
        sprite.MakePixelPerfect();
        TweenScale.Begin(this.gameObject, 0.1f, new Vector3(1.5f, 1.5f, 1.5f)).ignoreTimeScale = false;
        yield return 0.1f;

        TweenScale.Begin(this.gameObject, 0.1f, Vector3.one).ignoreTimeScale = false;
        yield return 0.8f;

        sprite.spriteName = "Num_1";
        sprite.MakePixelPerfect();
        TweenScale.Begin(this.gameObject, 0.1f, new Vector3(1.5f, 1.5f, 1.5f)).ignoreTimeScale = false;
        yield return 0.1f;

        TweenScale.Begin(this.gameObject, 0.1f, Vector3.one).ignoreTimeScale = false;
        yield return 0.8f;
        
        // The plain countdown ends by unpausing the game instead of calling the tutorial hook.
        ssGame.Instance.PauseImmediatelly(false);
        Destroy(this.gameObject);
    }
	private void OnCountDownGoOver()
	{
		MenuTutorialCombo.OnCountDown ();
	}
}
