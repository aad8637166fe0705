/*
 * Drives the level-selection screen: it works out which level and sub-level the player may play
 * next from UserData's highest passed ids, paints every level flag and sub-level background as
 * locked or unlocked, and lets the left and right arrows cycle a highlight through myButton. Enter
 * dispatches the highlighted button by name to close the screen, open a shop, or enter a
 * sub-level. Entering an unlocked sub-level stores its ids and config in the static fields, which
 * stay readable after this screen is destroyed and the loading screen takes over.
 */
using System.Collections;
using UnityEngine;

public class GameLevel : MonoBehaviour
{
    public UIAtlas atlas;
    /// <summary>
    /// Static so the chosen level outlives this screen; GameOver reads these ids and overwrites
    /// them.
    /// </summary>
    public static int current_level_id;
    public static int next_level_id;
    public static int next_sub_level_id;
    public static int current_sub_level_id;
    public static SubLevelInfo current_sub_level_info;
    public UILabel[] level_label;
    /// <summary>
    /// Each entry must be named "Level_" plus its number and hold a "Flag" child and children
    /// "SubLevel_1" up to LevelConfig's max_sub_level_num, each with a "Background" sprite.
    /// </summary>
    public GameObject[] levels;     
    public GameObject[] myButton = new GameObject[26];
    int buttonNum = 0;
    public AudioClip myAudioClip;
    public Transform myCamera;
    // Use this for initialization
    void Awake()
    {


    }
    void Start()
    {
        // Only scales the first button up; no OnHover call is made here.
        OnClick(myButton[buttonNum]);
        UserData.Instance.player_attribute.RefreshAttributes();
        current_sub_level_info = new SubLevelInfo();
        // Both next ids are unboxed from the Hashtable by key, so a missing key or a non-int value
        // throws.
        Hashtable info = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id,
            UserData.Instance.max_passed_sub_level_id);
        next_level_id = (int)info["next_level_id"];
        next_sub_level_id = (int)info["next_sub_level_id"];
        // The default selection is the furthest sub-level the player has unlocked.
        current_level_id = next_level_id;
        current_sub_level_id = next_sub_level_id;
        //Refresh a level info
        RefreshLevelInfo();

    }

    // Update is called once per frame
    void Update()
    {
        if (UIManager.gameState == UIManager.GameState.SelectLevel)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            { //右键按下

                // Wraps forward; with 26 buttons, index 25 becomes 0.
                buttonNum = (buttonNum + 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                // After a wrap to 0 the button left behind is the last one.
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
            // 向左键按下
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {

                if (buttonNum < 1)
                {
                    // Raising 0 to Length before subtracting keeps the index non-negative: with 26
                    // buttons, 0 becomes 26 and then 25.
                    buttonNum = myButton.Length;
                }
                buttonNum = (buttonNum - 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                // True only when buttonNum is Length - 1, which follows a wrap from 0; buttonNum +
                // 1 - Length then gives index 0, the button left behind.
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
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Close();
            }
        }
    }
    public void OnClick(GameObject obj)
    {
        Vector3 vec3 = new Vector3(1.2f, 1.2f, 1.2f);
        for (int i = 1; i < 2; i++)
        {
            // Grows the selected button to 1.2 over 0.4 seconds.
            TweenScale.Begin(obj, 0.4f, vec3).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
            // PingPong style makes the scale swing back and forth instead of stopping at 1.2.
            TweenScale.Begin(obj, 0.4f, vec3).style = UITweener.Style.PingPong;
        }
    }
    public void OnClickRecovery(GameObject obj)
    {
        Vector3 vec3 = new Vector3(1f, 1f, 1f);
        for (int i = 1; i < 2; i++)
        {
            // Restores scale 1 quickly so the old selection settles before the new one pulses.
            TweenScale.Begin(obj, 0.1f, vec3).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }
    }

    //判断某一关是否解锁
    private bool isSubLevelOpenForUser(int level_id, int sub_level_id)
    {
        // Recomputes the next ids on every call instead of using the static fields, so the answer
        // follows UserData as it is now.
        Hashtable info = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id,
            UserData.Instance.max_passed_sub_level_id);
        int next_level_id = (int)info["next_level_id"];
        int next_sub_level_id = (int)info["next_sub_level_id"];
        //已解锁关卡
        if (next_level_id > level_id)
        {
            return true;
        }

        // A sub-level in the next level is open up to and including the next sub-level id: if next
        // is level 3, sub-level 2, then all of level 2 and level 3 sub-levels 1 and 2 are open,
        // while level 3 sub-level 3 and all of level 4 are locked.
        if (next_level_id == level_id && next_sub_level_id >= sub_level_id)
        {
            return true;
        }
        return false;
    }
    void RefreshLevelInfo()
    {
        //刷新当前玩家关卡
        Hashtable info = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id,
            UserData.Instance.max_passed_sub_level_id);
        int next_level_id = (int)info["next_level_id"];
        // Only index 1 of level_label is written here.
        level_label[1].text = next_level_id.ToString();
        //遍历所有关卡进行刷新
        for (int i = 0; i < levels.Length; i++)
        {
            // "Level_3" gives 3; a name with no number after the prefix makes int.Parse throw.
            int level_id = int.Parse(levels[i].name.Substring("Level_".Length));
            GameObject levelflag = levels[i].transform.FindChild("Flag").gameObject;
            // A level counts as unlocked once its first sub-level is open.
            if (isSubLevelOpenForUser(level_id, 1))
            {
                // The unlocked sprite is picked by array index i, not by level_id, so the order of
                // levels decides the artwork.
                levelflag.GetComponent<UISprite>().spriteName = "level_unlocked" + i;
            }
            else
            {
                levelflag.GetComponent<UISprite>().spriteName = "level_locked";
            }
            for (int sub_level_id = 1; sub_level_id <= LevelConfig.Instance.max_sub_level_num; sub_level_id++)
            {
                // FindChild returns null for a missing child, so a level without every sub-level
                // child makes the .gameObject access throw.
                GameObject subLevel = levels[i].transform.FindChild("SubLevel_" + sub_level_id).gameObject;
                if (isSubLevelOpenForUser(level_id, sub_level_id))
                {
                    subLevel.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "sublevel_unlocked";
                }
                else
                {
                    subLevel.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "sublevel_locked";
                }
            }
        }
    }
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Close":
                {
                    Close();
                    break;
                }
            case "GoldShop":
                {
                    GoldShop();
                    break;
                }
            case "MoneyShop":
                {
                    MoneyShop();
                    break;
                }
            default:
                // Names that match no case are logged before the sub-level check.
                Debug.Log(obj.name);
                if (obj.name.Contains("SubLevel_"))
                {

                    // For a button "SubLevel_2" whose parent is "Level_3", subLevelStr is "2" and
                    // levelStr is "3", reported to analytics as "3_2".
                    string subLevelStr = obj.name.Substring("SubLevel_".Length);
                    string levelStr = obj.transform.parent.name.Substring("Level_".Length);
                    Debug.Log(levelStr + ":" + subLevelStr);
                    // A UnityException from the analytics call is swallowed so it cannot block
                    // entry to the level.
                    try
                    {
                        Umeng.GA.StartLevel(levelStr + "_" + subLevelStr);
                    }
                    catch (UnityException)
                    {
                    }
                    int subLevelId = int.Parse(subLevelStr);
                    int levelId = int.Parse(levelStr);
                    EnterSubLevel(levelId, subLevelId);

                }
                break;
        }
    }

    //点击关卡
    void EnterSubLevel(int level_id, int sub_level_id)
    {
        // Locked sub-levels are ignored and the screen stays as it is.
        if (isSubLevelOpenForUser(level_id, sub_level_id))
        {
            current_level_id = level_id;
            current_sub_level_id = sub_level_id;
            // These static values are what later screens read once this object is gone.
            current_sub_level_info = LevelConfig.Instance.getSubLevel(current_level_id, current_sub_level_id);
            // The loading screen is placed 25 units below this panel's local z.
            UIManager.UIManagerScript.ShowLoading(this.transform.localPosition.z - 25f);
            NGUITools.Destroy(this.gameObject);
        }
    }
    void Close()
    {
        NGUITools.Destroy(this.gameObject);
        // Resets the background with arguments 0, 0 before the menu reappears.
        UIManager.UIManagerScript.ShowBackGround(0, 0);
        UIManager.UIManagerScript.ShowGameMenu();
    }


    void GoldShop()
    {
        // Shops open over this screen without destroying it, placed 5 units below its local z, so
        // it is still present afterwards.
        UIManager.UIManagerScript.ShowBackGround(1, 0);
        UIManager.UIManagerScript.ShowGoldShop(this.transform.localPosition.z - 5f);
    }
    void MoneyShop()
    {
        UIManager.UIManagerScript.ShowBackGround(1, 0);
        UIManager.UIManagerScript.ShowMoneyShop(this.transform.localPosition.z - 5f);
    }
}
