/*
 * Starts Umeng analytics with verbose logging, then draws two buttons that report a level start or
 * finish.
 */
using UnityEngine;
using Umeng;

public class Example : UnityEngine.MonoBehaviour
{
	void Start ()
	{
		//Optional
		Umeng.Analytics.StartWithAppKeyAndChannelId ("app key","App Store");

		//Optional(Default false),if log is on,you can see detail log
		Umeng.Analytics.SetLogEnabled (true);
	}



	void OnGUI ()
	{
		// Both buttons use one level name, so each finish pairs with its start.
		if (GUI.Button (new Rect (150f, 100, 500, 100), "StartLevel")) {
			Umeng.GA.StartLevel ("your level name");
		
		}
		if (GUI.Button (new Rect (150f, 300f, 500, 100), "FinishLevel")) {
			Umeng.GA.FinishLevel ("your level name");
		}
	}



}
