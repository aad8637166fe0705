/*
 * Runs only once: it destroys this panel and shows background 0 and the game menu, and the flag
 * ignores any repeated clicks.
 */
using UnityEngine;

public class Information : MonoBehaviour 
{
	private bool isClickButton = true;
	
	private void ButtonMessage()
	{
		if(!isClickButton)
		{
			return;
		}
		isClickButton = false;
		NGUITools.Destroy(gameObject);
		UIManager.UIManagerScript.ShowBackGround(0, 0f);
		UIManager.UIManagerScript.ShowGameMenu();
	}
}
