using UnityEngine;

/// <summary>
/// Quit prompt: arrows toggle Confirm and Cancel; Confirm saves and quits as the main menu's
/// ExitGame does, Cancel or Escape returns to the main menu.
/// </summary>
public class GameQuit : MonoBehaviour
{
	int buttonNum = 0;
	public AudioClip myAudioClip;
	public Transform myCamera;
	public GameObject[] myButton = new GameObject[2];

	void Start()
	{
		OnClick(myButton[0]);
		myButton[0].GetComponent<UIButton>().OnHover(true);
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow)
			|| Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow))
		{
			if (myAudioClip != null)
			{
				AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
			}
			OnClickRecovery(myButton[buttonNum]);
			myButton[buttonNum].GetComponent<UIButton>().OnHover(false);
			buttonNum = (buttonNum + 1) % myButton.Length;
			OnClick(myButton[buttonNum]);
			myButton[buttonNum].GetComponent<UIButton>().OnHover(true);
		}
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			ButtonMessage(myButton[buttonNum]);
		}
		// Key down, as the main menu opens this prompt on Escape's key down.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Cancel();
		}
	}
	public void OnClick(GameObject obj)
	{
		TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1.1f)).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	}
	public void OnClickRecovery(GameObject obj)
	{
		TweenScale.Begin(obj, 0.1f, new Vector3(1f, 1f, 1f)).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	}
	void ButtonMessage(GameObject obj)
	{
		switch (obj.name)
		{
			case "Confirm":
				GameData.Instance.WriteUserData();
				UIManager.SaveData();
				Application.Quit();
				break;
			case "Cancel":
				Cancel();
				break;
			default:
				break;
		}
	}
	void Cancel()
	{
		NGUITools.Destroy(this.gameObject);
		UIManager.UIManagerScript.ShowGameMenu();
	}
}
