using UnityEngine;

/// <summary>
/// Settings screen: sound and music sliders as on the pause screen; Close or Escape returns to the
/// main menu.
/// </summary>
public class GameSetting : MonoBehaviour
{
	public UISlider[] slider;
	public GameObject myButton;

	void Awake()
	{
		// Index 0 is sound and index 1 is music.
		slider[0].sliderValue = UserData.Instance.user_setting.sound_volume;
		slider[1].sliderValue = UserData.Instance.user_setting.music_volume;
	}
	void Start()
	{
		myButton.GetComponent<UIButton>().OnHover(true);
	}
	void SoundChange(float val)
	{
		UIManager.UIManagerScript.SoundChange(val);
	}
	void MusicChange(float val)
	{
		UIManager.UIManagerScript.MusicChange(val);
	}
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape)
			|| Input.GetKeyDown(KeyCode.Return)
			|| Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			Close();
		}
	}
	void ButtonMessage(GameObject obj)
	{
		switch (obj.name)
		{
			case "Close":
				Close();
				break;
			default:
				break;
		}
	}
	void Close()
	{
		NGUITools.Destroy(this.gameObject);
		UIManager.UIManagerScript.ShowGameMenu();
	}
}
