/*
 * Runs a purchase dialog that freezes time on Start and always restores timeScale to 1 when
 * destroyed. Confirm hands this panel and money_gold_id to AndroidSDK, and Close or Escape
 * replaces the dialog with the background and level selection.
 */
using UnityEngine;

public class LevelShop : MonoBehaviour 
{
	public int money_gold_id = 1;
	
	private void Start()
	{
		Time.timeScale = 0f;
	}
	
	private void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
		}
	}
	
	private void ButtonMessage(GameObject obj)	
	{
		switch(obj.name)
		{
		case "Close":
		{
			Close();
			break;
		}
		case "Confirm":
		{
			Confirm();
			break;
		}
		}
	}
	
	private void OnDestroy()
	{
		Time.timeScale = 1f ;
	}
	
	public void Confirm()
	{
		AndroidSDK.obj = this.gameObject;
		AndroidSDK.Instance.MoneyGold(money_gold_id);
	}
	
	public void Close()
	{
		UIManager.UIManagerScript.CloseBackGround();
		UIManager.UIManagerScript.ShowBackGround(1, 0f);
		UIManager.UIManagerScript.ShowGameLevel ();
		NGUITools.Destroy(gameObject);
	}
}
