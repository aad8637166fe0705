/*
 * Runs a paused shop overlay whose Button1 to Button6 objects map to money-for-gold packs from
 * MoneyGoldConfig. The first press on a pack opens a confirmation panel, and a second press on the
 * same pack passes its id to AndroidSDK and logs an analytics event. Three panels are switched by
 * enabling them and scaling them to one or zero: 0 lists packs, 1 confirms, 2 shows a loading
 * wheel. money_gold_id carries the chosen pack from MoneyToGold to Confirm, and Cancel clears it.
 * Start pauses time when entered from play, and Close restores the saved state and reopens the
 * shop named in lastUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Umeng;

public class MoneyGoldShop : MonoBehaviour
{
    /// <summary>
    /// Rows of the pack list; items, title_labels and price_labels are parallel by row index, so
    /// the label arrays need at least items.Length entries.
    /// </summary>
    public UIPanel[] items;
    public UILabel[] price_labels;
    public UILabel gold_num_label;
    public UILabel[] title_labels;
    public UILabel gold_label;
    /// <summary>
    /// Saved by Start only when it takes over from play; Close writes it back to the global state.
    /// </summary>
    public UIManager.GameState preGameState;
    /// <summary>
    /// Read by Close: "MoneyShop" or "GoldShop" reopens that shop, and any other value just closes
    /// this overlay.
    /// </summary>
    public string lastUI;
    public GameObject add_gold;
    /// <summary>
    /// Index 0 is the pack list, 1 the confirmation panel and 2 the loading wheel; each is shown by
    /// enabling it at scale one and hidden by disabling it at scale zero.
    /// </summary>
    public UIPanel[] panels;
    /// <summary>
    /// Index 0 gets the amount followed by the unit, and index 1 gets the pack name.
    /// </summary>
    public UILabel[] confirm_info_labels;
    /// <summary>
    /// Config id of the pack awaiting confirmation; 0 means none is chosen, as Start and Cancel set
    /// it.
    /// </summary>
    public int money_gold_id;
    public UISprite spin_wheel;
    /// <summary>
    /// Real seconds the loading wheel has spun; it is static, so all instances share it, and Start
    /// resets it.
    /// </summary>
    public static float dt = 0f;

    /// <summary>
    /// Rows sit two below config ids, so row 0 reads pack id 2 and row 5 reads id 7.
    /// </summary>
    public int MoneyGoldShopIdxToId(int idx)
    {
        return idx + 2;
    }
    //choose
    private int buttonNum;
    public AudioClip myAudioClip;
    public Transform myCamera;
    public GameObject[] myButton = new GameObject[6];//buttons
    /// <summary>
    /// MoneyToGold highlights this object and passes it to ButtonMessage on the confirming press,
    /// so its object name picks the branch there.
    /// </summary>
    public GameObject confirmPanel;
    void Start()
    {
        // The "+gold" label starts hidden at zero scale with both tweens off until ShowAddGold
        // plays them.
        this.gold_label.transform.localScale = Vector3.zero;
        gold_label.GetComponent<TweenScale>().enabled = false;
        gold_label.GetComponent<TweenAlpha>().enabled = false;

        dt = 0;
        money_gold_id = 0;
        // Only a shop opened from play pauses time and takes over the global state; otherwise
        // gameState and preGameState are left as they are.
        if (UIManager.gameState == UIManager.GameState.run)
        {
            preGameState = UIManager.gameState;
            UIManager.gameState = UIManager.GameState.MoneyGoldShop;
            Time.timeScale = 0f;
        }
		// Starts on the pack list with the confirmation and loading panels hidden.
		this.panels [1].transform.localScale = Vector3.zero;
		this.panels [1].enabled = false;
		this.panels[0].transform.localScale = Vector3.one;
		this.panels [0].enabled = true;
		this.panels [2].transform.localScale = Vector3.zero;
		this.panels [2].enabled = false;
        Refresh();
        //choose 
        OnClick(myButton[0]);
        myButton[0].GetComponent<UIButton>().OnHover(true);
    }

    //choose--------------
    void Update()
    {
        // Keys act only while the global state is MoneyGoldShop, which Start sets from play and
        // PopUpShop sets after opening this shop from its first button.
        if (UIManager.gameState == UIManager.GameState.MoneyGoldShop)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                // Moves forward with wrap-around; with six buttons, going forward from 5 gives 0,
                // and the button to un-highlight is then the last one rather than index -1.
                buttonNum = (buttonNum + 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                if (buttonNum < 1)
                {
                    OnClickRecovery(myButton[myButton.Length - 1]);
                    myButton[myButton.Length - 1].GetComponent<UIButton>().OnHover(false);
                }
                else
                {
                    OnClickRecovery(myButton[buttonNum - 1]);
                    myButton[buttonNum - 1].GetComponent<UIButton>().OnHover(false);
                }
                OnClick(myButton[buttonNum]);
                myButton[buttonNum].GetComponent<UIButton>().OnHover(true);
                
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Going back from 0 first lifts the index to the length, so (6 - 1) % 6 gives 5;
                // the button being left is index + 1, which wraps to 0 when index + 1 equals the
                // length.
                if (buttonNum < 1)
                {
                    buttonNum = (myButton.Length) ;
                }
                buttonNum = (buttonNum - 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                if (buttonNum+2 > myButton.Length)
                {
                    OnClickRecovery(myButton[buttonNum+1 - myButton.Length]);
                    myButton[buttonNum+1 - myButton.Length].GetComponent<UIButton>().OnHover(false);
                }
                else
                {
                    OnClickRecovery(myButton[buttonNum+1]);
                    myButton[buttonNum+1].GetComponent<UIButton>().OnHover(false);
                }
                OnClick(myButton[buttonNum]);
                myButton[buttonNum].GetComponent<UIButton>().OnHover(true);
                
            }
            // Enter counts as either key or as a newline at the start of this frame's typed text.
            if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (Input.inputString.Length>0 && Input.inputString.ToCharArray()[0] == '\n')){
                // While the confirmation panel is up the highlight stays on the pack button, so a
                // second Enter goes back into MoneyToGold with the same pack and confirms it.
                ButtonMessage(myButton[buttonNum]);
            }
			// Escape backs out one level: from the list it closes the shop, and from the
			// confirmation panel it returns to the list.
			if (Input.GetKeyUp (KeyCode.Escape)) {
				if(panels[0].enabled){
					Debug.Log ("close()");
					Close();
				}
				else if(panels[1].enabled){
					Debug.Log ("cancel()");
					Cancel();
				}
			}
        }
    }
    /**
    * click the button
    */
    public void OnClick(GameObject obj)
    {
        // Enlarges the button to 1.1 scale over 0.1 seconds on an ease-in-out curve; the loop body
        // runs once.
        Vector3 v3 = new Vector3(1.1f, 1.1f, 1.1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale ts = TweenScale.Begin(obj, 0.1f, v3);
            ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }

    }
    /**
    * recovery the state of the button
    */
    public void OnClickRecovery(GameObject obj)
    {
        // Returns the button to scale 1 with the same timing and curve as OnClick.
        Vector3 v3 = new Vector3(1f, 1f, 1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale ts = TweenScale.Begin(obj, 0.1f, v3);
            ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }

    }
    /// <summary>
    /// Resumes time when Close has put the state back to run.
    /// </summary>
    private void OnDestroy()
    {
        if (UIManager.gameState == UIManager.GameState.run)
        {
            Time.timeScale = 1f;
        }
    }
    void Refresh()
    {
        // A row whose config id has no entry is hidden; otherwise its title and price are filled,
        // and the player's gold count is shown afterwards.
        for (int i = 0; i < items.Length; i++)
        {
            int id = MoneyGoldShopIdxToId(i);
            MoneyGold money_gold = (MoneyGold)MoneyGoldConfig.Instance.money_gold_list[id];
            if (money_gold == null)
            {
                items[i].enabled = false;
                title_labels[i].enabled = false;
                price_labels[i].enabled = false;
            }
            else
            {
                items[i].enabled = true;
                title_labels[i].enabled = true;
                price_labels[i].enabled = true;
                title_labels[i].text = money_gold.name;
                // Price is the unit followed by the amount, the reverse of the order MoneyToGold
                // uses on the confirmation labels.
                price_labels[i].text = money_gold.money_unit + money_gold.money.ToString();
            }
        }
        gold_num_label.text = UserData.Instance.player_gold_num.ToString();
    }
     void ButtonMessage(GameObject obj)
    {
        // Dispatches on the object's name; ButtonN passes config id N + 1, the same id
        // MoneyGoldShopIdxToId gives for row N - 1, so Button1 gives id 2.
        switch (obj.name)
        {
            case "Button1":
                {
                    MoneyToGold(1+1);
                    Refresh();
                }
                break;
            case "Button2":
                {
                    MoneyToGold(2 + 1);
                    Refresh();
                }
                break;
            case "Button3":
                {
                    MoneyToGold(3 + 1);
                    Refresh();
                }
                break;
            case "Button4":
                {
                    MoneyToGold(4 + 1);
                    Refresh();
                }
                break;
            case "Button5":
                {
                    MoneyToGold(5 + 1);
                    Refresh();
                }
                break;
			case "Button6":
			{
				MoneyToGold(6 + 1);
				Refresh();
			}
			break;
            case "Close":
                {
                    Close();
                }
                break;
            case "Cancel":
                {
					Cancel();
				}
				break;
            case "Confirm":
                {
                    Confirm();
                }
                break;
            case "SpinWheelBackground":
                {
                    StopSpinWheel();
                }
                break;
            default: break;
        }
        
    }
    /// <summary>
    /// Set by StopSpinWheel and checked by SpinWheelLoading after each frame, which clears it again
    /// when it hides the wheel.
    /// </summary>
    public bool stopSpinWheel;
    public void StopSpinWheel()
    {
        stopSpinWheel = true;
    }
    /// <summary>
    /// Turns both label tweens off; the tweener argument is not read.
    /// </summary>
    private void OnFinished(UITweener tween)
    {
        gold_label.GetComponent<TweenScale>().enabled = false;
        gold_label.GetComponent<TweenAlpha>().enabled = false;
    }
    /// <summary>
    /// Stops the wheel, shows "+" and the amount, restarts both tweens from their start, plays the
    /// label's sound only when the sound volume is above zero, and refreshes the gold count.
    /// </summary>
    public void ShowAddGold(int gold_num)
    {
        StopSpinWheel();
        gold_label.text = "+" + gold_num.ToString();
        gold_label.GetComponent<TweenScale>().enabled = true;
        gold_label.GetComponent<TweenAlpha>().enabled = true;
        gold_label.GetComponent<TweenScale>().Reset();
        gold_label.GetComponent<TweenScale>().Play(true);
        gold_label.GetComponent<TweenAlpha>().Reset();
        gold_label.GetComponent<TweenAlpha>().Play(true);
        if(UserData.Instance.user_setting.sound_volume>0){
            gold_label.GetComponent<AudioSource>().Play();//sound
        }
        
        Refresh();
    }
    void MoneyToGold(int idx)
    {
        // A row with no config entry is hidden by Refresh, and its button does nothing.
        if (MoneyGoldConfig.Instance.money_gold_list[idx] == null)
            return;
        // Enter confirms only a pack whose confirm panel is already up.
        bool chosen = money_gold_id == idx;
        // The confirmation panel replaces the list before the pack's details are filled in.
        panels [0].enabled = false;
        panels [0].transform.localScale = Vector3.zero;
        panels [1].enabled = true;
        panels [1].transform.localScale = Vector3.one;

        if (idx <= MoneyGoldConfig.Instance.money_gold_list.Count)
        {
            // Recording the id here lets Confirm and the next press on this pack find it.
            money_gold_id = idx;
            MoneyGold money_gold = (MoneyGold)MoneyGoldConfig.Instance.money_gold_list[idx];
            confirm_info_labels[0].text = money_gold.money + money_gold.money_unit;
            confirm_info_labels[1].text = money_gold.name;

			// Highlights the confirm control and plays the move sound, as Update does for list
			// buttons.
			OnClick(confirmPanel);
			confirmPanel.GetComponent<UIButton>().OnHover(true);
			if ( myAudioClip != null){
				AudioSource.PlayClipAtPoint(myAudioClip,myCamera.position);
			}
			// chosen was taken before money_gold_id was overwritten. Example: Enter on Button2
			// with money_gold_id 0 stores 3 and only opens the panel; the next Enter finds 3 equal
			// to 3 and confirms through ButtonMessage.
			if(chosen && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (Input.inputString.Length>0 && Input.inputString.ToCharArray()[0] == '\n'))){
				ButtonMessage(confirmPanel);
			}

		}
	}
    /// <summary>
    /// Cycles the wheel through twelve frames from i % 12, zero-padded to four digits, so 3 gives
    /// "loading0003" and 11 gives "loading0011"; it measures real time because Start may have set
    /// Time.timeScale to 0.
    /// </summary>
    IEnumerator SpinWheelLoading()
    {
        for (int i = 1; i > 0; )
        {
            int f = i%12;
            if (f < 10)
            {
                spin_wheel.ChangeSprite("loading000" + f);
            }
            else
            {
                spin_wheel.ChangeSprite("loading00" + f);
            }
            i++;
            // A lastTime of 0 marks a fresh run, so timing starts from now and not from startup.
            if (lastTime == 0)
            {
                lastTime = Time.realtimeSinceStartup;
            }
            dt += Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            // Past timeOut, StopSpinWheel is called without yielding, so the check below hides the
            // wheel in the same step.
            if (dt > timeOut)
            {
                StopSpinWheel();
            }
            else
            {

                yield return null;
            }
            // Hiding panel 2 and clearing dt, lastTime and the flag leaves the wheel ready for its
            // next run.
            if (stopSpinWheel)
            {
                panels[2].enabled = false;
                panels[2].transform.localScale = Vector3.zero;
                dt = 0;
                lastTime = 0;
                stopSpinWheel = false;
                yield break;
            }
        }
    }
    void Confirm()
    {
        // Reads the pack that MoneyToGold recorded in money_gold_id.
        MoneyGold money_gold = (MoneyGold)MoneyGoldConfig.Instance.money_gold_list[money_gold_id];

        // AndroidSDK.obj is set to this game object before the purchase call is made.
        AndroidSDK.obj = this.gameObject;
        AndroidSDK.Instance.MoneyGold(money_gold.id);
        try
        {
            // Config ids 2 to 7 each send their own analytics event and any other id sends a
            // shared one; a UnityException here is printed, after the purchase call has already
            // been made.
            switch (money_gold.id)
            {
                case 2:
                    Umeng.Analytics.Event("rmb1_event");
                    break;
                case 3:
                    Umeng.Analytics.Event("rmb3_event");
                    break;
                case 4:
                    Umeng.Analytics.Event("rmb5_event");
                    break;
                case 5:
                    Umeng.Analytics.Event("rmb15_event");
                    break;
                case 6:
                    Umeng.Analytics.Event("rmb20_event");
                    break;
                case 7:
                    Umeng.Analytics.Event("rmb30_event");
                    break;
                default:
                    Umeng.Analytics.Event("jinbin_event");
                    break;
            }


        }
        catch (UnityException e)
        {
            print(e.ToString());
        }
    }
    public void Close()
    {
        // With the list up, Close restores preGameState, reopens the shop named in lastUI at this
        // overlay's z minus 5 and destroys the overlay; with the confirmation panel up, it only
        // cancels.
        StopSpinWheel();
		if (panels[0].enabled)
        {	
			UIManager.gameState = preGameState;
            Debug.Log("lastUI:" + lastUI);
            switch (lastUI)
            {
                case "MoneyShop":
                    {
                        UIManager.UIManagerScript.ShowMoneyShop(this.transform.localPosition.z-5);
                    }
                    break;
                case "GoldShop":
                    {
                        UIManager.UIManagerScript.ShowGoldShop(this.transform.localPosition.z - 5);
                    }
                    break;
                default: break;

            }
            NGUITools.Destroy(this.gameObject);
		}
        else if (panels[1].enabled)
        {
            Cancel();
        }
    
    }
	/// <summary>
	/// Returns to the list and clears money_gold_id, so the next Enter on a pack opens its
	/// confirmation again instead of confirming.
	/// </summary>
	public void Cancel()
	{
        StopSpinWheel();
		panels [2].enabled = false;
		panels [2].transform.localScale = Vector3.zero;
		panels [1].enabled = false;
		panels [1].transform.localScale = Vector3.zero;
		panels [0].enabled = true;
		panels [0].transform.localScale = Vector3.one;
		money_gold_id = 0;
		Refresh();
	}
	/// <summary>
	/// Real-time stamp of the previous wheel frame; 0 means no run is in progress.
	/// </summary>
	float lastTime = 0;
    /// <summary>
    /// Seconds the wheel may spin before it stops itself.
    /// </summary>
    float timeOut = 300;

}
