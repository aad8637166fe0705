/*
 * A shop confirmation panel whose buttons are cycled with the arrow keys. The selected button is
 * enlarged and hovered, and the previous one is restored. Keys are handled only while UIManager is
 * in the Sure state. Enter dispatches on the selected object's name: "Close" returns to the level
 * view and destroys the panel, and "Confirm" calls the SDK and logs an event. Escape also closes
 * the panel.
 */
using UnityEngine;

public class SureShop : MonoBehaviour {
	private int buttonNum = 0;
	//按钮声音
	public AudioClip myAudioClip;	
	public Transform myCamera;
	/// <summary>
	/// Six slots by default, but the selection wraps over whatever length the inspector assigns.
	/// </summary>
	public GameObject[] myButton = new GameObject[6];
	// Use this for initialization
	void Start () {
		OnClick(myButton[0]);
		myButton[0].GetComponent<UIButton>().OnHover(true);

	}
	// Update is called once per frame
	void Update () {
		if (UIManager.gameState == UIManager.GameState.Sure) {
			if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.LeftArrow) ||Input.GetKeyDown (KeyCode.DownArrow) ) {
				if (myAudioClip != null) {
					AudioSource.PlayClipAtPoint (myAudioClip, myCamera.position);
				}
				//按方向键选择按钮
				buttonNum = (buttonNum + 1) % myButton.Length;
				// Every arrow key moves forward by one. With 6 buttons, going from 5 wraps to 0,
				// so the previous button is at the last index rather than buttonNum - 1.
				if (buttonNum < 1) {
					OnClickRecovery (myButton [myButton.Length - 1]);
					myButton [myButton.Length - 1].GetComponent<UIButton> ().OnHover (false);
				} else {
					OnClickRecovery (myButton [buttonNum - 1]);
					myButton [buttonNum - 1].GetComponent<UIButton> ().OnHover (false);
				}
			
				OnClick (myButton [buttonNum]);
				myButton [buttonNum].GetComponent<UIButton> ().OnHover (true);
			}

			//按回车选择响应按钮
			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || (Input.inputString.Length > 0 && Input.inputString.ToCharArray () [0] == '\n')) {
				

				// Only objects named Close or Confirm do anything here.
				ButtonMessage (myButton [buttonNum]);
			}
			//按Esc回到游戏
			if (Input.GetKeyUp (KeyCode.Escape)) {
				Close ();
			}
		}

		
		
	}
	public void ButtonMessage (GameObject obj)
	{
		switch (obj.name) {
		case "Close":
			Close ();
			break;
		case "Confirm":
			Confirm ();
			break;
		}
	}
	public void Close()
	{
		// The level view is shown before the panel destroys itself.
		UIManager.UIManagerScript.ShowGameLevel ();
		NGUITools.Destroy(gameObject);
	}
	public void Confirm()
	{
		AndroidSDK.Instance.BigSuprise();
		AndroidSDK.obj = gameObject;
		Umeng.Analytics.Event ("dalibao_event");
	}
	public void OnClick(GameObject obj)
	{
		// OnClick scales a button to 110% over 0.1 s, and OnClickRecovery scales it back to 100%.
		Vector3 tempV3 = new Vector3(1.1f,1.1f,1.1f);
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

}
