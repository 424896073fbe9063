// Stand-in for the AdMob ad plug-in, not the ad service: it shows no ad and only records and prints
// whether the ad is on. See README.md.
using System;
using UnityEngine;

public class AdMob : MonoBehaviour {

	public bool isShown;

	public virtual void ADMOBINITIAL () {
		isShown = true;
		Console.WriteLine ("AdMob: ad on");
	}

	public virtual void ADMOBDISABLE () {
		isShown = false;
		Console.WriteLine ("AdMob: ad off");
	}
}
