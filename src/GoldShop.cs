/*
 * Runs a keyboard-driven upgrade shop panel. Arrow keys move a highlight through myButton, Enter
 * dispatches the highlighted button by its GameObject name, and Escape closes the panel. Refresh
 * copies each upgrade's level, next price, progress bar and title from GoldPropConfig and UserData
 * into parallel UI arrays. Opened during play, the shop freezes time and remembers the run state,
 * which Close and OnDestroy later use to resume.
 */
using UnityEngine;

public class GoldShop : MonoBehaviour 
{
	/// <summary>
	/// Parallel arrays: row i of items, price_labels, level_labels, levelbar_sprites and
	/// title_labels describes prop id i + 11, and Refresh indexes all of them by items' length.
	/// </summary>
	public UIPanel[] items ;
	public UILabel[] price_labels ;
	public UILabel[] level_labels ;
	public UISprite[] levelbar_sprites ;
	public UILabel gold_num_label ;
	public UISprite[] icons ;
	public UILabel[] title_labels ;
	/// <summary>
	/// Set only when Start finds the game running; Close reads it to choose between resuming play
	/// and level selection.
	/// </summary>
	private UIManager.GameState preGameState;
	/// <summary>
	/// Maps a zero-based shop row to its prop id, so row 0 gives 11 and row 5 gives 16; Upgrade
	/// passes the one-based button number minus one.
	/// </summary>
	public int GoldShopIdxToPropId(int idx)
	{
		return idx + 11 ;
	}

	private void Awake()
	{
		Debug.Log ("GoldShop awake");
	}
	
	private void Start()
	{
		Debug.Log ("GoldShop start");
		if(UIManager.gameState == UIManager.GameState.run)
		{
			preGameState = UIManager.gameState;
			UIManager.gameState = UIManager.GameState.Shop;
			Time.timeScale = 0f ;
		}
		//update ui with shop data
		Refresh();
		OnClick(myButton[0]);
		myButton[0].GetComponent<UIButton>().OnHover (true);
	}

	int buttonNum = 0;
	public AudioClip myAudioClip;
	public Transform myCamera;
	public GameObject[] myButton = new GameObject[6];
	void Update () 
	{
		if (UIManager.gameState == UIManager.GameState.Shop) 
		{
			if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.DownArrow)) {

				buttonNum = (buttonNum + 1) % myButton.Length;
				print ("Button" + buttonNum);

				if (myAudioClip != null)
					AudioSource.PlayClipAtPoint (myAudioClip, myCamera.position);
				// Moving forward, the old highlight is the previous index, wrapping to the last:
				// with six buttons, stepping from 5 to 0 shrinks button 5.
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
			if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.UpArrow)) {

				// Adding Length before subtracting keeps the index non-negative, so from 0 with
				// six buttons, 6 - 1 gives 5.
				if (buttonNum < 1) {
					buttonNum = myButton.Length;
				}
				buttonNum = (buttonNum - 1) % myButton.Length;

				if (myAudioClip != null)
					AudioSource.PlayClipAtPoint (myAudioClip, myCamera.position);
				// The old highlight is the next index; when buttonNum is the last index, buttonNum
				// + 1 - Length wraps it to 0.
				if (buttonNum + 2 > myButton.Length) {
					OnClickRecovery (myButton [buttonNum + 1 - myButton.Length]);
					myButton [buttonNum + 1 - myButton.Length].GetComponent<UIButton>().OnHover (false);
				} else {
					OnClickRecovery (myButton [buttonNum + 1]);
					myButton [buttonNum + 1].GetComponent<UIButton>().OnHover (false);
				}
				OnClick (myButton [buttonNum]);
				myButton [buttonNum].GetComponent<UIButton>().OnHover (true);

			}
			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.inputString.Length > 0 && Input.inputString.ToCharArray () [0] == "\n" [0]) {

				ButtonMessage (myButton [buttonNum]);

			}
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				UIManager.gameState = UIManager.GameState.SelectLevel;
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

	
	/// <summary>
	/// When the shop was opened in play, Close sets gameState back to run before destroying, so
	/// time resumes only in that case.
	/// </summary>
	private void OnDestroy()
	{
		if(UIManager.gameState == UIManager.GameState.run)
		{
			Time.timeScale = 1f ;
		}
	}
	
	public void Refresh()
	{
		for(int i = 0 ; i < items.Length ; i ++)
		{
			int prop_id = GoldShopIdxToPropId(i) ;
			int level = UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id) ;
			int max_level = ( (GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level ;
			level_labels[i].text =  level + "/" + max_level;
			
			int next_level = 0 ;
			// Clamps to max_level so a maxed upgrade still shows a price: level 3 of 5 prices
			// level 4, while level 5 of 5 prices level 5.
			if((level + 1) > max_level)
			{
				next_level = max_level ;
			}
			else
			{
				next_level = level + 1 ;
			}
			
			PropLevel pl = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id , next_level) ;
			price_labels[i].text = pl.cost + "\n" + ((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).unit ;
			
			// Multiplying by 1f forces float division, so level 3 of 5 fills 0.6 instead of 0.
			levelbar_sprites[i].fillAmount = level * 1f/ max_level ;
			title_labels[i].text = ((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).name ;
		}
		
		gold_num_label.text = UserData.Instance.player_gold_num.ToString() ;
	}

	private void ButtonMessage(GameObject obj)
	{
		string szName = obj.name;
		switch(szName)
		{
		case "Button1":
		case "Button2":
		case "Button3":
		case "Button4":
		case "Button5":
		case "Button6":
		{
			// The characters after the six-letter prefix give the one-based row, so Button3
			// upgrades row 2, which is prop id 13.
			int item_index = int.Parse(szName.Substring(6)) ;
			Upgrade(item_index) ;
			Refresh() ;
			
			break;
		}

		case "Close":
		{
			Close();
			break;
		}

		case "MoreGold":
		{
			MoreGold ();
			break;
		}
		}
	}

	private void MoreGold(){
		UIManager.UIManagerScript.ShowMoneyGoldShop ("GoldShop", UIManager.gameState, transform.localPosition.z - 5);

	}
	
	private void Close()
	{
		Debug.Log ("GoldShop close");
		if(preGameState == UIManager.GameState.run)
		{
			Debug.Log ("preGameState == UIManager.GameState.run");
			UIManager.gameState = UIManager.GameState.run;
			UIManager.UIManagerScript.CloseBackGround();
			NGUITools.Destroy(gameObject);
		}
		else
		{
			Debug.Log ("preGameState != UIManager.GameState.run");
			UIManager.gameState = UIManager.GameState.SelectLevel;
			NGUITools.Destroy(gameObject);
		}
	}
	
	private void Upgrade(int idx)
	{
		int prop_id = GoldShopIdxToPropId(idx-1) ;
		int max_level = ( (GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level ;
		int level = UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id) ;
		// A maxed upgrade is ignored without spending gold or opening any panel.
		if(level >= max_level)
		{
			return ;
		}
		
		PropLevel propLevel = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id , level + 1) ;
		// Gold is deducted, the new level and ratio applied, attributes recomputed and the data
		// saved in that order, so the saved data holds the new level and the new balance together.
		if( UserData.Instance.player_gold_num >= propLevel.cost )
		{
			UserData.Instance.player_gold_num -= propLevel.cost ;
			UserData.Instance.player_attribute.setAttributeByPropId(prop_id, level + 1, propLevel.ratio);
			UserData.Instance.player_attribute.RefreshAttributes() ;
			GameData.Instance.WriteUserData() ;
		}
		else
		{
			//Pop up shop panel.
			UIManager.UIManagerScript.ShowPopUpShop ("MoneyGoldShop", "GoldShop", UIManager.gameState, transform.localPosition.z - 5);
		}
		
	}
}
