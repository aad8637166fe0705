/*
 * Runs the main menu: while UIManager.gameState is GameMenu, the left and right arrows cycle a
 * single highlight through myButton, Enter dispatches the highlighted button by name, and Escape
 * swaps the menu for the quit dialog. Each navigation choice destroys the menu before asking
 * UIManager to show the next screen, and the exit choice saves data before quitting.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{

    /// <summary>
    /// Index of the highlighted entry; Start highlights index 0 to match.
    /// </summary>
    int buttonNum = 0;
    public GameObject[] myButton = new GameObject[3];
    public AudioClip myAudioClip;
    public Transform myCamera;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        OnClick(myButton[0]);
        myButton[0].GetComponent<UIButton>().OnHover(true);
    }
    void Update()
    {
        if (UIManager.gameState == UIManager.GameState.GameMenu)
        {
            // Escape is read on key down and checked before the arrow keys in the same frame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIManager.UIManagerScript.ShowGameQuit();
                NGUITools.Destroy(this.gameObject);
            }
            //右键按下
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                // With three buttons, index 2 wraps to 0.
                buttonNum = (buttonNum + 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                // A wrap to 0 leaves the last button highlighted, so that one is restored.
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
            // 左键按下
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (buttonNum < 1)
                {
                    // Moving left from 0: buttonNum becomes 3 and then 2.
                    buttonNum = myButton.Length;
                }
                buttonNum = (buttonNum - 1) % myButton.Length;
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }
                // When buttonNum is 2, that is Length - 1, the button just left is index 0, from 2
                // + 1 - 3.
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
        }
    }

    public void OnClick(GameObject obj)
    {
        // Enlarges the selected entry to 1.2 over 0.1 seconds; the loop body runs once.
        Vector3 vec3 = new Vector3(1.2f, 1.2f, 1.2f);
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
    /// Case labels must match the scene's button object names.
    /// </summary>
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "StartGame":
                {
                    NGUITools.Destroy(this.gameObject);
                    // "StartGame" opens the BigSuprise popup rather than level selection directly.
                    UIManager.UIManagerScript.ShowBigSuprise();
                    break;
                }
            case "SetAnOption":
                {
                    NGUITools.Destroy(this.gameObject);
                    UIManager.UIManagerScript.ShowGameSetting();
                    break;
                }
            case "Help":
                {
                    NGUITools.Destroy(this.gameObject);
                    UIManager.UIManagerScript.ShowGameHelp();
                    break;
                }
            case "About":
                {
                    NGUITools.Destroy(this.gameObject);
                    UIManager.UIManagerScript.ShowGameInfo();
                    break;
                }
            case "ExitGame":
                {
                    // User data is written through GameData and UIManager before Application.Quit,
                    // which does nothing inside the editor.
                    GameData.Instance.WriteUserData();
                    UIManager.SaveData();
                    Application.Quit();
                    break;
                }
            default:
                break;
        }
    }
}
