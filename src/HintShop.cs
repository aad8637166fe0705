/*
 * Shows a confirmation dialog for buying the money item named by prop_name, with the item's name
 * substituted for ## in the localized GameShop.HintInfo text. Time is frozen on Start and resumed
 * on destroy only when the game is running and lastUI is GameScene. Enter dispatches the single
 * highlighted button by name, and Escape or Cancel destroys the panel.
 */
using UnityEngine;

public class HintShop : MonoBehaviour 
{
	public string prop_name;
	public string lastUI;
	public UIManager.GameState preGameState;
	int buttonNum = 0;
	public AudioClip myAudioClip;
	public Transform myCamera;
	public GameObject[] myButton = new GameObject[1];
	
	private void Start()
	{
		Time.timeScale = 0f;
		//Initial content label according to the propname.
		MoneyProp money_prop = MoneyPropConfig.Instance.getMoneyPropByPropName(prop_name);
		// Relies on the fixed child path Camera/Anchor/ConfirmPanel/Label under this panel.
		GameObject confirm_panel_label = transform.FindChild ("Camera").FindChild ("Anchor").FindChild ("ConfirmPanel").FindChild ("Label").gameObject;
		confirm_panel_label.GetComponent<UILabel> ().text = UIManager.MultiLanguageMgr.GetComponent<Localization> ().Get ("GameShop.HintInfo").Replace ("##", money_prop.name);
		
		OnClick (myButton [0]);
		myButton [0].GetComponent<UIButton>().OnHover (true);
	}
	
	private void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.inputString.Length > 0 && Input.inputString.ToCharArray () [0] == "\n" [0]) 
		{			                    
			ButtonMessage (myButton [buttonNum]);
			if (myAudioClip != null)
				AudioSource.PlayClipAtPoint (myAudioClip, myCamera.position);
		}
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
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
		case "Confirm":
		{
			Confirm();
			break;
		}
		case "Cancel":
		{
			Cancel();
			break;
		}
		}
	}
	
	private void Confirm()
	{
		// Stores this panel in MMPurchase.obj before the order is placed.
		MMPurchase.obj = gameObject;
		MoneyProp money_prop = MoneyPropConfig.Instance.getMoneyPropByPropName(prop_name);
		// The item's prop_id selects a MoneyGold entry, whose product_id is passed with quantity 1
		// to the static Java method makeOrder on the current Android activity.
		MoneyGold money_gold = MoneyGoldConfig.Instance.getMoneyGoldByItemId (money_prop.prop_id);
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.CallStatic("makeOrder", jo, money_gold.product_id, 1);
			}	
		}
	}
	
	public void Close()
	{
		NGUITools.Destroy(gameObject);
	}
	
	private void Cancel()
	{
		NGUITools.Destroy(gameObject);
	}
	
	private void OnDestroy()
	{
		// Both conditions must hold, so a dialog opened from other screens leaves timeScale at 0.
		if(UIManager.gameState == UIManager.GameState.run && lastUI.Equals("GameScene"))
		{
			Time.timeScale = 1f ;
		}
		
	}
}
