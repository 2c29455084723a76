// Stand-in for the GoogleIAB billing plug-in: every purchase answers unpaid.
using UnityEngine;

public class GoogleIAB
{
	public static GoogleIAB Instance ()
	{
		return new GoogleIAB ();
	}

	public void Purchase (string sku)
	{
		Debug.Log ("GoogleIAB: purchase " + sku + " not paid");
	}
}
