using UnityEngine;

public class UmengManager : MonoBehaviour {	
	private bool isPause = true;
	void Awake()
	{
		// Survives scene loads so session tracking covers the whole run.
		DontDestroyOnLoad(transform.gameObject);
		Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	/// <summary>
	/// Alternates pause and resume on each call, starting with a pause after the resume in Awake.
	/// </summary>
	void OnApplicationPause() {
		if(isPause){
			Umeng.Analytics.onPause ();
		}else{
			Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
		isPause = !isPause;

	}
	void OnApplicationQuit() {
	
		Umeng.Analytics.onKillProcess ();
	}
}
