/*
 * A revive prompt that freezes game time and enlarges its single button to show it is selected.
 * Enter triggers that button by the object's name. "Confirm" logs an analytics event and asks the
 * Android SDK to restore full health. Escape closes the prompt and shows the game-over screen.
 */
using UnityEngine;

public class ReviveShop : MonoBehaviour {
	public UIManager.GameState preGameState;
	private int buttonNum =	0;
	//按钮声音
	public AudioClip myAudioClip;	
	public Transform myCamera;
	public GameObject[] myButton = new GameObject[1];
	// Use this for initialization
	void Start () {
		// Game time stays frozen while the prompt is open.
		Time.timeScale = 0;
		OnClick(myButton[0]);
		myButton[0].GetComponent<UIButton>().OnHover(true);
	}
	// Update is called once per frame
	void Update () {
		// Enter acts only on myButton[0], because this prompt has no selection to move.
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (Input.inputString.Length > 0 && Input.inputString.ToCharArray()[0] == '\n')) {
			
			ButtonMessage(myButton[0]);
			if (myAudioClip != null) {
				AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
			}
		}
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Cancel();
			if (myAudioClip != null) {
				AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
			}
		}
	} 
	private void ButtonMessage (GameObject obj)
	{
		switch (obj.name) {
		case "Confirm":
			Confirm ();
			break;
		case "Cancel":
			Cancel ();
			break;
		}
	}
	public void OnClick(GameObject obj)
	{
		Vector3 tempV3 = new Vector3(1.1f,1.1f,1.1f);
		// Runs once, with i equal to 1 only.
		for(int i = 1; i < 2; i ++)
		{
			//强制在该时间内从一个插值过渡到另一个插值
			TweenScale ts = TweenScale.Begin(obj, 0.1f, tempV3);
			//曲线插值
			ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
		}
	}
	public void OnClickRecovery(GameObject obj)
	{
		Vector3 tempV3 = new Vector3(1f,1f,1f);
		for(int i = 1; i < 2; i ++)
		{
			TweenScale ts = TweenScale.Begin(obj, 0.1f, tempV3);
			ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
		}
	}
	private void Confirm()
	{
		try{
			Umeng.Analytics.Event ("fuhuo_event");
			// The SDK is given this object before the call. Any UnityException that the call
			// throws is caught and ignored.
			AndroidSDK.obj = gameObject;
			AndroidSDK.Instance.FullBlood();
		}   
		catch(UnityEngine.UnityException ){
		}
		
	}
	public void Close()
	{
		NGUITools.Destroy(gameObject);
	}
	private void Cancel()
	{
		NGUITools.Destroy(gameObject);
		// Passes the prompt's z minus 25. For example, a z of 30 gives 5.
		UIManager.UIManagerScript.ShowGameOver ((transform.localPosition.z - 25));
	}
}
