/*
 * Shows a countdown on a label. ResetTimer activates the object, plays its animation and loads the
 * remaining seconds. Update subtracts frame time and writes the value, and the object hides itself
 * once the time runs out. Awake registers the static Instance and starts hidden.
 */
using UnityEngine;

public class ChasingTimer : MonoBehaviour {

	public UILabel label;
	float restTime;

	private static ChasingTimer _chasingTimer;
	public static ChasingTimer Instance
	{
		get { return _chasingTimer; }
	}
	// Use this for initialization
	void Awake () {
		_chasingTimer = this;
		gameObject.SetActiveRecursively(false);
	}

	void OnDestroy()
	{
		_chasingTimer = null;
	}

	public void ResetTimer(float maxTime)
	{
		gameObject.SetActiveRecursively(true);
		gameObject.animation.Play();
		restTime = maxTime;
	}

	public void ClearTimer()
	{
		gameObject.animation.Stop();
		gameObject.SetActiveRecursively(false);
		restTime = 0;
	}

	public void ClearTimerIfNotLive()
	{
		if (restTime <= 0)
		{
			ClearTimer();
		}
	}

	// Update is called once per frame
	void Update () {

		restTime -= Time.deltaTime;
		if (restTime <= 0)
		{
			ClearTimer();
			return;
		}

		// For example, 3.456 formats as "3.46" and is shown as "3:46".
		string str = restTime.ToString("f2");
		if (str.Contains("."))
		{
			str = str.Replace(".", ":");
		}
		label.text = str;

	}
}
