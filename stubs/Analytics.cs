// Stand-in for the Google Analytics plug-in: reports each event hit.
using UnityEngine;

public class Analytics
{
	public static readonly Analytics gua = new Analytics ();

	public void sendEventHit (string category, string action)
	{
		Debug.Log ("Analytics: " + category + " / " + action);
	}
}
