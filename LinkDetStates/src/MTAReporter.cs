/*
 * On click, reports ButtonReportKey as an event through TransScr, or logs an error when the key is
 * empty.
 */
using UnityEngine;

public class MTAReporter : MonoBehaviour {
	
	public string ButtonReportKey;
	
	void Start ()
	{
	}
	void Update ()
	{
	}
	void OnClick()
	{
		if (!string.IsNullOrEmpty(ButtonReportKey))
		{
			TransScr.ReportEvent(ButtonReportKey, true);
		}
		else{
			ssLogger.LogError("MTA button reporter ["+ButtonReportKey+"]not set Key");
		}
	
	}
}
