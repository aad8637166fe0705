/*
 * Runs a paused shop overlay in which keyboard-selected buttons buy items from MoneyPropConfig
 * with the player's gold. Refresh fills each row from a config id one above its index and shows
 * how many of that item the player owns. Purchase either deducts gold, adds the item to UserData
 * and saves, or opens PopUpShop so the player can get more gold. Start pauses time and takes the
 * Shop state when entered from play, and Close returns to play or to level selection.
 */
using UnityEngine;
using Umeng;
public class MoneyShop : MonoBehaviour
{
    public UIPanel[] items;
    public UILabel[] price_labels;
    public UILabel[] title_labels;
    public UILabel[] desc_labels;
    public UILabel[] prop_num_labels;
    public UILabel gold_num_label;
    public UISprite[] icons;
    /// <summary>
    /// Set only when Start takes over from play; Close compares it with run to choose where to
    /// return.
    /// </summary>
    private UIManager.GameState preGameState;
    /// <summary>
    /// Row 0 reads config id 1, and row 5 reads id 6.
    /// </summary>
    public int MoneyShopIdxToItemId(int idx)
    {
        return idx + 1;
    }
    void Awake()
    {
        Debug.Log("MoneyShop awake");
   
    }
    //choose
    private int buttonNum;
    public AudioClip myAudioClip;
    public Transform myCamera;
    public GameObject[] myButton = new GameObject[6];//buttons
    void Start()
    {
        Debug.Log("MoneyShop start");
        // Update acts only while the state is Shop, which Start sets from play and PopUpShop sets
        // when it finishes outside play.
        if (UIManager.gameState == UIManager.GameState.run)
        {
            preGameState = UIManager.gameState;
            UIManager.gameState = UIManager.GameState.Shop;
            Time.timeScale = 0f;

        }
        Refresh();
        //choose 
        OnClick(myButton[0]);
        myButton[0].GetComponent<UIButton>().OnHover(true);
    }



    //choose--------------
    void Update()
    {
        if (UIManager.gameState == UIManager.GameState.Shop)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                // Forward wrap works as in MoneyGoldShop: from the last button the index becomes
                // 0, and the last button is un-highlighted.
                buttonNum = (buttonNum + 1) % myButton.Length;
                print("Button" + buttonNum);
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
                // Going back from 0 lifts the index to the length first, so (6 - 1) % 6 gives 5,
                // and index 0 is un-highlighted.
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
            //win editor: 13 // mac editor :10
            if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (Input.inputString.Length>0 && Input.inputString.ToCharArray()[0] == '\n')){
                // Acts on the highlighted button, whether Enter came as a key or as a typed
                // newline.
                ButtonMessage(myButton[buttonNum]);
            }
            // Close then sets the final state from preGameState in both of its branches.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                UIManager.gameState = UIManager.GameState.SelectLevel;
                Close();
            }
        }
    }
    /**
         * click the button
         */
    public void OnClick(GameObject obj)
    {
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
        Vector3 v3 = new Vector3(1f, 1f, 1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale ts = TweenScale.Begin(obj, 0.1f, v3);
            ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }

    }
    /// <summary>
    /// Time resumes only if Close left the state at run, which happens when the shop was opened
    /// from play.
    /// </summary>
    private void OnDestroy()
    {
        if (UIManager.gameState == UIManager.GameState.run)
        {
            Debug.Log("set Time.timeScale 1 in MoneyShop OnDestroy");
            Time.timeScale = 1f;
        }
    }
    /// <summary>
    /// Maps item ids to icon sprite names; any other id gives an empty name.
    /// </summary>
    string PropIdToSpriteName(int prop_id)
    {
        switch (prop_id)
        {
            case 15:
                return "firepower";
            case 11:
                return "fixbox";
            case 12:
                return "speed";
            case 14:
                return "shield";

            default: break;
        }
        return string.Empty;
    }
    public void Refresh()
    {
        for (int i = 0; i < items.Length; i++)
        {
            int id = MoneyShopIdxToItemId(i);
            MoneyProp money_prop = (MoneyProp)MoneyPropConfig.Instance.money_prop_list[id];
            // A missing row hides its panel, labels and icon, while a filled row leaves their
            // enabled flags as they were.
            if (money_prop == null)
            {
                items[i].enabled = false;
                title_labels[i].enabled = false;
                desc_labels[i].enabled = false;
                price_labels[i].enabled = false;
                prop_num_labels[i].enabled = false;
                icons[i].enabled = false;
            }
            else
            {
                title_labels[i].text = money_prop.name;
                desc_labels[i].text = money_prop.desc;
                // Cost on one line and the unit below it.
                price_labels[i].text = money_prop.cost + "\n" + money_prop.unit;
                icons[i].ChangeSprite(PropIdToSpriteName(money_prop.prop_id));
                // The owned count is written only when the player holds the item; otherwise the
                // label keeps its previous text.
                if(UserData.Instance.GetUserProp(money_prop.prop_id)!=null){
                    prop_num_labels[i].text = UserData.Instance.GetUserProp(money_prop.prop_id).num.ToString();
                }
            }
        }
        gold_num_label.text = UserData.Instance.player_gold_num.ToString();
    }
    void ButtonMessage(GameObject obj)
    {
        // ButtonN calls Purchase(N), which maps back to row N - 1 and config id N.
        switch (obj.name)
        {
            case "Button1":
                {
                    Purchase(1);
                    Refresh();
                }
                break;
            case "Button2":
                {
                    Purchase(2);
                    Refresh();
                }
                break;
            case "Button3":
                {
                    Purchase(3);
                    Refresh();
                }
                break;
            case "Button4":
                {
                    Purchase(4);
                    Refresh();
                }
                break;
            case "Button5":
                {
                    Purchase(5);
                    Refresh();
                }
                break;

			case "Button6":{
					Purchase(6);
					Refresh();
			}
				break;
            case "Close":
                {
                    Close();
                }
                break;
            case "MoreGold":
                {
                    MoreGold();
                }
                break;
            default: break;
        }
        
    }
    void MoreGold()
    {
        // Opens the gold-pack shop at this overlay's z minus 5, passing "MoneyShop" and the
        // current state.
        UIManager.UIManagerScript.ShowMoneyGoldShop("MoneyShop",UIManager.gameState,this.transform.localPosition.z-5);
    }
    void Purchase(int idx)
    {
        // idx counts from 1, so Purchase(1) reads row 0 and config id 1.
        int id = MoneyShopIdxToItemId(idx-1);
        MoneyProp money_prop = (MoneyProp)MoneyPropConfig.Instance.money_prop_list[id];
        // A row with no config entry is hidden by Refresh, and its button buys nothing.
        if (money_prop == null)
            return;
        // Buying needs gold at least equal to the cost; an equal amount leaves exactly zero.
        if (UserData.Instance.player_gold_num >= money_prop.cost)//成功购买
        {
            UserData.Instance.player_gold_num -= money_prop.cost;
            UserData.Instance.AddUserProp(money_prop.prop_id, money_prop.num, money_prop.ratio);//道具包添加这个道具，相应的道具数量+
            // User data is saved right after the gold and item change.
            GameData.Instance.WriteUserData();
        }
        else
        {
            // When gold is short, the pop-up is opened with "MoneyGoldShop" as the destination and
            // "MoneyShop" as the origin.
            UIManager.UIManagerScript.ShowPopUpShop("MoneyGoldShop", "MoneyShop", UIManager.gameState, this.transform.localPosition.z - 5);
        }
    }
    void Close()
    {
        // From play it returns to run and closes the background; otherwise it goes to level
        // selection, and both branches destroy the overlay.
        if (preGameState == UIManager.GameState.run)
		{
			UIManager.gameState = UIManager.GameState.run;
			UIManager.UIManagerScript.CloseBackGround();
			NGUITools.Destroy (gameObject);
		}
		else
		{
			UIManager.gameState = UIManager.GameState.SelectLevel;
			NGUITools.Destroy (this.gameObject);
        }
    }
}
