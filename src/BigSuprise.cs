/*
 * Runs a keyboard-driven popup of up to six buttons, active only while UIManager.gameState is
 * BigSuprise. Update moves a single highlight forward through myButton with any arrow key, sends
 * the highlighted button's name to ButtonMessage on Enter, and closes on Escape. OnClick and
 * OnClickRecovery grow or shrink a button with a short scale tween, paired with UIButton hover on
 * and off, so the moving highlight stays visible. Each exit destroys the popup and asks UIManager
 * to show the next screen.
 */
using UnityEngine;

public class BigSuprise : MonoBehaviour
{
    private AsyncOperation async = null;
    public GameObject[] myButton = new GameObject[6];
    /// <summary>
    /// Index into myButton of the highlighted button; it starts at 0 to match the highlight that
    /// Start sets.
    /// </summary>
    int buttonNum = 0;
    public AudioClip myAudioClip;
    public Transform myCamera;
    // Use this for initialization
    void Start()
    {
        // Highlights the first button so that buttonNum 0 has a visible selection before any key
        // is pressed.
        OnClick(myButton[0]);
        myButton[0].GetComponent<UIButton>().OnHover(true);

    }
    
    // Update is called once per frame
    void Update()
    {
        if (UIManager.gameState == UIManager.GameState.BigSuprise)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow)
                || Input.GetKeyDown(KeyCode.UpArrow)
                || Input.GetKeyDown(KeyCode.LeftArrow)
                || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (myAudioClip != null)
                {
                    AudioSource.PlayClipAtPoint(myAudioClip, myCamera.position);
                }

                // All four arrow keys advance forward only; with six buttons, index 5 wraps to 0.
                buttonNum = (buttonNum + 1) % myButton.Length;
                // After a wrap to 0 the button left behind is the last one, since buttonNum - 1
                // would be -1; moving from 5 to 0 restores myButton[5].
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
            //键盘"Enter"按下
            if (Input.GetKeyDown(KeyCode.Return)
                || Input.GetKeyDown(KeyCode.KeypadEnter)
                || (Input.inputString.Length > 0 && Input.inputString.ToCharArray()[0] == '\n'))
            {
                // Dispatch goes by the GameObject's name, so the scene's button names must match
                // the case labels.
                ButtonMessage(myButton[buttonNum]);
            }
            //escape按下
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Debug.Log("close()");
                Close();
            }
        }
    }
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Close":
                Close();
                break;
            case "Cancel":
                Cancel();
                break;
            case "Confirm":
                Confirm();
                break;
            //转盘
            case "SpinWheelBackground":
                {
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Returns to level selection; Cancel does the same with the destroy and show calls in the
    /// opposite order.
    /// </summary>
    void Close()
    {
        UIManager.UIManagerScript.ShowGameLevel();
        NGUITools.Destroy(this.gameObject);
    }
    void Confirm()
    {
        // Opens the shop confirmation screen through UIManager before this popup is removed.
        UIManager.UIManagerScript.ShowSureShop();
        NGUITools.Destroy(this.gameObject);
    }
    public void Cancel()
    {
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameLevel();

    }
    public void OnClick(GameObject obj)
    {
        // Enlarges the selected button to 1.1 over 0.1 seconds; the loop body runs once, for i =
        // 1.
        Vector3 vec3 = new Vector3(1.1f, 1.1f, 1.1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale.Begin(obj, 0.1f, vec3).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }
    }
    public void OnClickRecovery(GameObject obj)
    {
        // Shrinks a deselected button back to scale 1 with the same 0.1-second curve.
        Vector3 vec3 = new Vector3(1f, 1f, 1f);
        for (int i = 1; i < 2; i++)
        {
            TweenScale.Begin(obj, 0.1f, vec3).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        }
    }

}
