/*
 * Routes main menu button clicks by GameObject name, ignoring every click until AnimateFinished
 * sets the flag. Each menu choice destroys the menu before showing the next screen, while ExitGame
 * saves data and quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
    private bool isClickButton = false;

    private void AnimateFinished()
    {
        isClickButton = true;
    }
    
	private void ButtonMessage(GameObject obj)
	{
        if (!isClickButton)
        {
            return;
        }

		switch(obj.name)
		{
		case "StartGame":
		{
			NGUITools.Destroy(gameObject);
		    UIManager.UIManagerScript.ShowGameLevel();
		    break;
		}
		case "SetAnOption":
		{
            NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.ShowGameSetting();
			break;
		}
		
		case "HelpAbout":
		{
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.ShowInfo();
			break;
		}
		
		case "ExitGame":
		{
			UIManager.SaveData();
			Application.Quit();
		    break;
		}
		}
	}
}
