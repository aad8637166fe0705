/*
 * Runs a two-button dialog that reacts to keys only while gameState is JinbiShop. Any arrow key
 * moves the highlight forward cyclically, and Enter or Escape closes the dialog. Every exit
 * destroys the panel and calls ShowGameOver(-2f), so Confirm and Close behave the same.
 */
using UnityEngine;

public class JinbiShop : MonoBehaviour
{
	int buttonNum = 0;
	public AudioClip myAudioClip;
	public Transform myCamera;
	/// <summary>
	/// The wrap logic works for any length, but Start needs at least one entry.
	/// </summary>
	public GameObject[] myButton = new GameObject[2];

	private void Start()
	{
		OnClick (myButton [0]);
		myButton [0].GetComponent<UIButton>().OnHover (true);
	}



	private void Update () 
	{
		if(UIManager.gameState == UIManager.GameState.JinbiShop)
		{

			// All four arrows step forward; with two buttons, stepping forward or backward would
			// reach the same button anyway.
			if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.DownArrow))
			{
				if (myAudioClip != null)
					AudioSource.PlayClipAtPoint (myAudioClip, myCamera.position);
				
				buttonNum = (buttonNum + 1) % myButton.Length;

				// Unhighlights the previous button, wrapping to the last one when buttonNum
				// returns to 0.
				if (buttonNum < 1) {
					OnClickRecovery (myButton [myButton.Length - 1]);
					myButton [myButton.Length - 1].GetComponent<UIButton>().OnHover (false);
				} else {
					OnClickRecovery (myButton [buttonNum - 1]);
					myButton [buttonNum - 1].GetComponent<UIButton>().OnHover (false);
				}
				OnClick (myButton [buttonNum]);
				myButton [buttonNum].GetComponent<UIButton>().OnHover (true);

			} 
			// Enter closes the dialog directly instead of going through ButtonMessage, so the
			// highlighted button does not change the result.
			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.inputString.Length > 0 && Input.inputString.ToCharArray () [0] == "\n" [0]) 
			{
				Close();
			} 
			if (Input.GetKeyUp (KeyCode.Escape)) 
			{
				Close();
			}
		}
	}
	
	public void OnClick(GameObject obj)
	{
		Vector3 tmpVec = new Vector3 (1.1f, 1.1f, 1.1f);
		for (int i = 1; i < 2; i++) 
		{
			TweenScale ts=TweenScale.Begin (obj, 0.1f, tmpVec);
			ts.animationCurve = new AnimationCurve (new Keyframe (0, 0, 0, 1), new Keyframe (1, 1, 1, 0));
		}
	}
	
	public void OnClickRecovery(GameObject obj)
	{
		Vector3 tmpVec = new Vector3 (1f, 1f, 1f);
		for (int i = 1; i < 2; i++) 
		{
			TweenScale ts=TweenScale.Begin (obj, 0.1f, tmpVec);
			ts.animationCurve = new AnimationCurve (new Keyframe (0, 0, 0, 1), new Keyframe (1, 1, 1, 0));
		}
	}

	private void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Confirm" :
		{
			Confirm();
		    break;
		}
		case "Cancel":
		case "Close":
		{
			Close();
			break;
		}
		}
	}

	private void Confirm()
	{
		NGUITools.Destroy(gameObject);
		UIManager.UIManagerScript.ShowGameOver(-2f);
	}

	private void Close()
	{
		NGUITools.Destroy(gameObject);
		UIManager.UIManagerScript.ShowGameOver(-2f);
	}
}
