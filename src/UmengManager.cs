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
	/// Reports a pause or a resume, as the engine's pause status says.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		isPause = pauseStatus;
		if(isPause){
			Umeng.Analytics.onPause ();
		}else{
			Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}

	}
	void OnApplicationQuit() {
	
		Umeng.Analytics.onKillProcess ();
	}
}
