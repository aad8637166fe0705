/*
 * Shows a two-button prompt that offers to open either the money shop or the gold-pack shop,
 * chosen by shouldGoto. Start pauses time and takes the PopUpshop state when entered from play,
 * and it shows only the label pair for the destination. Confirm destroys the prompt, shows the
 * background and opens the chosen shop, while Close just returns to play or to the Shop state.
 * After each Enter, Update sets the global state again, because the shops key their own input on
 * it.
 */
using UnityEngine;

public class PopUpShop : MonoBehaviour
{
    /// <summary>
    /// "MoneyGoldShop" or "MoneyShop" chooses the label pair that shows and the shop that Confirm
    /// opens; any other value shows no labels and opens nothing.
    /// </summary>
    public string shouldGoto;
    /// <summary>
    /// Checked by OnDestroy and passed on to the gold-pack shop by Confirm.
    /// </summary>
    public string lastUI;
    public UILabel[] labels;
    public UILabel[] labels2;
    public UIManager.GameState preGameState;
    //choose
    private int buttonNum;
    public AudioClip myAudioClip;
    public Transform myCamera;//camera transform
    /// <summary>
    /// Start highlights index 0, which matches buttonNum's starting value.
    /// </summary>
    public GameObject[] myButton = new GameObject[2];//buttons
    void Start()
    {
        Debug.Log("popupshop gamestate:"+UIManager.gameState);
        if (UIManager.gameState == UIManager.GameState.run)
        {
            preGameState = UIManager.gameState;
            UIManager.gameState = UIManager.GameState.PopUpshop;
            Time.timeScale = 0f;
        }
		
		// All labels start hidden so that only the pair for shouldGoto shows.
		for (int i = 0; i < labels.Length; i++) {
			labels[i].enabled = false;
		}
		for (int i = 0; i < labels2.Length; i++) {
			labels2[i].enabled = false;
		}
		if (shouldGoto.Equals ("MoneyGoldShop")) {
			labels [0].enabled = true;
			labels2 [0].enabled = true;
		}
		if (shouldGoto.Equals ("MoneyShop")) {
			labels [1].enabled = true;
			labels2 [1].enabled = true;
		}
        Debug.Log("popupshop pregamestate:" + preGameState);


        OnClick(myButton[0]);
        myButton[0].GetComponent<UIButton>().OnHover(true);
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

    private void OnDestroy()
    {
        // Time resumes only when play is restored and lastUI is "GameScene"; lastUI must not be
        // null, since Equals is called on it.
        if (UIManager.gameState == UIManager.GameState.run && lastUI.Equals("GameScene"))
        {
            Time.timeScale = 1f;
        }

    }
    //choose-------------
    void Update()
    {
        if (UIManager.gameState == UIManager.GameState.PopUpshop)
        {
            // Any arrow key moves forward with wrap-around, so with two buttons each press toggles
            // between them.
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                buttonNum = (buttonNum + 1) % myButton.Length;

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
            // Enter counts as either key or as a newline at the start of this frame's typed text.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (Input.inputString.Length > 0 && Input.inputString.ToCharArray()[0] == '\n'))
            {
                ButtonMessage(myButton[buttonNum]);
                // The state is set after ButtonMessage: Confirm to the gold-pack shop sets
                // MoneyGoldShop; any other press sets Shop outside play, while from play the run
                // state that Confirm or Close restored stays.
                if (buttonNum == 0 && shouldGoto.Equals("MoneyGoldShop"))
                {
                    UIManager.gameState = UIManager.GameState.MoneyGoldShop;
                }
                else if (preGameState != UIManager.GameState.run)
                {
                    UIManager.gameState = UIManager.GameState.Shop;
                }

            }
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Close();
            }
        }
    }
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Confirm":
                {
                    Confirm();
                }
                break;
            case "Cancel":case "Close":
                {
                    Close();
                }
                break;
            default: break;
        }
        
    }
    private void Confirm()
    {
        // The z is read before the destroy call so the new shop can be placed 5 units lower.
        float localPositionZ = this.transform.localPosition.z - 5;
        NGUITools.Destroy(gameObject);
		UIManager.UIManagerScript.ShowBackGround (1,0);
		// From play, the run state is restored before the destination shop is opened.
		if (preGameState == UIManager.GameState.run) {
			UIManager.gameState = UIManager.GameState.run;
		}
		if (shouldGoto.Equals("MoneyShop"))
		{
			UIManager.UIManagerScript.ShowMoneyShop(localPositionZ);
		}
		if (shouldGoto.Equals ("MoneyGoldShop")) {
			// The gold-pack shop receives this prompt's lastUI and saved state.
			UIManager.UIManagerScript.ShowMoneyGoldShop (lastUI, preGameState, localPositionZ);
		}
    }
    private void Close()
    {
        Debug.Log("preGameState:" + preGameState);
        Debug.Log("lastUI:" + lastUI);
        Debug.Log("shouldGoto:" + shouldGoto);
        // From play it returns to run and closes the background; otherwise it sets the Shop state,
        // and both branches destroy the prompt.
        if (preGameState == UIManager.GameState.run)
        {
            UIManager.gameState = UIManager.GameState.run;
            UIManager.UIManagerScript.CloseBackGround();
            NGUITools.Destroy(this.gameObject);
        }
        else
        {
            NGUITools.Destroy(this.gameObject);
            UIManager.gameState = UIManager.GameState.Shop;
        }
    }
}
