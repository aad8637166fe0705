/*
 * Shows a help panel whose only button is highlighted on Start; Escape or Enter, checked every
 * frame whatever the game state, destroys the panel and reopens the game menu through UIManager.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour
{

    public GameObject myButton;

    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {
        myButton.GetComponent<UIButton>().OnHover(true);
    }

    // Update is called once per frame
    void Update()
    {
        //escape或"Enter"按下
        if (Input.GetKeyUp(KeyCode.Escape)
            || Input.GetKeyDown(KeyCode.Return)
            || Input.GetKeyDown(KeyCode.KeypadEnter)
            || (Input.inputString.Length > 0 && Input.inputString.ToCharArray()[0] == '\n'))
        {
            Close();
        }
    }
    /// <summary>
    /// Routes a button named "Close" to the same exit that the keys use.
    /// </summary>
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Close":
                {
                    Close();
                    break;
                }
            default:
                break;
        }
    }
    void Close()
    {
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
    }

}
