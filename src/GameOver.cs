/*
 * Shows the end-of-round screen for both a loss and a win: on a win it records the played
 * sub-level as passed, on both it saves user data, and it freezes game time while the screen is
 * up. Arrow keys cycle a highlight through myButton, and Enter or Escape sends a button to
 * ButtonMessage, which stores the button's name and plays tweenTrans. When that tween finishes,
 * AnimateFinished performs the stored action, loading another scene or moving to the next
 * sub-level, and then clears the name. OnDestroy restores the background and the time scale.
 */
using System.Collections;
using UnityEngine;

//游戏界面 
public class GameOver : MonoBehaviour
{
    public UITweener tweenTrans;
    /// <summary>
    /// Hidden and disabled on a loss; ButtonMessage checks enabled to refuse it.
    /// </summary>
    public UIImageButton next_level_button;
    public UISprite result;
    private AsyncOperation async = null;
    int waveNum = 0;
    int buttonNum = 0;
    public AudioClip myAudioClip;
    public Transform myCamera;
    public GameObject[] myButton = new GameObject[3];
    /// <summary>
    /// The button that Escape acts as; its name selects the action in ButtonMessage.
    /// </summary>
    public GameObject closeIT;
    /// <summary>
    /// Starts as "init" so ButtonMessage ignores every press until the first AnimateFinished call,
    /// whose "init" case does nothing but reset it to empty.
    /// </summary>
    string buttonName = "init";
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        UIManager.UIManagerScript.ShowBackGround(1, 0);
        if (UIManager.gameState == UIManager.GameState.GameOver)
        {
            result.ChangeSprite("lose_bg");

            // Zero scale hides the button while the disabled flag keeps ButtonMessage from acting
            // on it.
            this.next_level_button.transform.localScale = Vector3.zero;
            this.next_level_button.enabled = false;
        }
        if (UIManager.gameState == UIManager.GameState.GameWin)
        {
            // Uses GameLevel's static ids, set when the sub-level was entered; NextLevel later
            // derives the following sub-level from this record.
            UserData.Instance.setPassedUserLevelAndSubLevelId(GameLevel.current_level_id, GameLevel.current_sub_level_id);
            result.ChangeSprite("win_bg");
            this.next_level_button.transform.localScale = Vector3.one;
            this.next_level_button.enabled = true;
        }
        // Saved on both outcomes, and on a win only after the passed level has been recorded.
        GameData.Instance.WriteUserData();
        // Freezes time-scaled gameplay behind the screen; OnDestroy sets it back to 1.
        Time.timeScale = 0;
        OnClick(myButton[0]);
        myButton[0].GetComponent<UIButton>().OnHover(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (UIManager.gameState == UIManager.GameState.GameOver || UIManager.gameState == UIManager.GameState.GameWin)
        {
            //左右键
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                // With three buttons, index 2 wraps to 0 and button 2 is restored.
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
            };
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {    
                //向左键按下
                if (buttonNum < 1)
                {
                    // From 0, buttonNum becomes 3 and then 2, and button 0 is restored through 2 +
                    // 1 - 3.
                    buttonNum = myButton.Length;
                }
                buttonNum = (buttonNum - 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                if (buttonNum + 2 > myButton.Length)
                {
                    OnClickRecovery(myButton[buttonNum + 1 - myButton.Length]);
                    myButton[buttonNum + 1 - myButton.Length].GetComponent<UIButton>().OnHover(false);
                }
                else
                {
                    OnClickRecovery(myButton[buttonNum + 1]);
                    myButton[buttonNum + 1].GetComponent<UIButton>().OnHover(false);
                }
                OnClick(myButton[buttonNum]);
                myButton[buttonNum].GetComponent<UIButton>().OnHover(true);
            };
            //键盘"Enter"按下
            if (Input.GetKeyDown(KeyCode.Return)
                || Input.GetKeyDown(KeyCode.KeypadEnter)
                || (Input.inputString.Length > 0 && Input.inputString.ToCharArray()[0] == '\n'))
            {
                ButtonMessage(myButton[buttonNum]);
            }
            //escape按下
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Sends Escape through the same guarded path as pressing closeIT.
                ButtonMessage(closeIT);
            }
        }
    }

    public void OnClick(GameObject obj)
    {
        Vector3 vec3 = new Vector3(1.1f, 1.1f, 1.1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale.Begin(obj, 0.1f, vec3).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }
    }
    public void OnClickRecovery(GameObject obj)
    {
        Vector3 vec3 = new Vector3(1f, 1f, 1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale.Begin(obj, 0.1f, vec3).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }
    }

    /// <summary>
    /// Invoked when tweenTrans finishes; it runs the action saved in buttonName and then
    /// clears it to accept the next press.
    /// </summary>
    void AnimateFinished()
    {
        switch (buttonName)
        {
            //返回
            case "Close":
            case "Return":
                StartCoroutine(ReturnGameLevel());
                break;
            case "Restart":
                //重玩本关
                StartCoroutine(Restart());
                break;
            case "NextLevel":
                NextLevel();
                break;
            case "init":
                break;
        }
        // Clearing the name is what lets ButtonMessage accept the next press.
        buttonName = string.Empty;
    }
    void ButtonMessage(GameObject obj)
    {
        // Blocks further presses while the exit tween is running, so an action cannot start twice,
        // and the next-level button while a loss keeps it hidden and disabled.
        if (buttonName != string.Empty || (obj == next_level_button.gameObject && !next_level_button.enabled))
            return;
        buttonName = obj.name;
        switch (buttonName)
        {
            case "Close":
            case "Return":
                // The action itself waits for the tween; AnimateFinished picks it by the stored
                // name, and "Close" and "Return" lead to the same one.
                tweenTrans.Toggle();
                break;
            case "Restart":
                tweenTrans.Toggle();
                break;
            case "NextLevel":
                tweenTrans.Toggle();
                break;
        }
    }
    void OnDestroy()
    {
        // Runs on whichever path destroys the screen, so the background closes and time resumes on
        // each of them.
        UIManager.UIManagerScript.CloseBackGround();
        async = null;
        Time.timeScale = 1;
    }
    IEnumerator ReturnGameLevel()
    {
        // The coroutine resumes only after the asynchronous scene load completes, and then swaps
        // the UI and destroys this screen.
        async = Application.LoadLevelAsync(2);
        yield return async;
        UIManager.UIManagerScript.CloseGameScene();
        UIManager.UIManagerScript.ShowBackGround(0, 0);
        UIManager.UIManagerScript.ShowGameLevel();
        NGUITools.Destroy(this.gameObject);
    }
    IEnumerator ReturnMainMenu()
    {
        async = Application.LoadLevelAsync(2);
        yield return async;
        UIManager.UIManagerScript.CloseGameScene();
        UIManager.UIManagerScript.ShowBackGround(0, 0);
        UIManager.UIManagerScript.ShowGameMenu();
        NGUITools.Destroy(this.gameObject);
    }
    /// <summary>
    /// 游戏重新开始
    /// </summary>
    IEnumerator Restart()
    {
        // Reloads scene index 1, then shows the game scene and removes this screen.
        async = Application.LoadLevelAsync(1);
        yield return async;
        UIManager.UIManagerScript.ShowGameScene(-1);
        NGUITools.Destroy(this.gameObject);
    }
    void NextLevel()
    {
        // On a win Start has already stored the passed sub-level, so these next ids point past the
        // one just won.
        Hashtable info = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id,
            UserData.Instance.max_passed_sub_level_id);
        GameLevel.next_level_id = (int)info["next_level_id"];
        GameLevel.next_sub_level_id = (int)info["next_sub_level_id"];
        GameLevel.current_level_id = GameLevel.next_level_id;
        GameLevel.current_sub_level_id = GameLevel.next_sub_level_id;
        // Overwrites GameLevel's statics so the loading screen and gameplay read the new
        // sub-level.
        GameLevel.current_sub_level_info = LevelConfig.Instance.getSubLevel(GameLevel.current_level_id, GameLevel.current_sub_level_id);
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.CloseGameScene();
        // The screen is destroyed before the loading screen is shown; its OnDestroy resets the
        // time scale.
        UIManager.UIManagerScript.ShowLoading(-1);
    }
}
