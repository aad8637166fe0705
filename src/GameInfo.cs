/*
 * Shows an information panel that closes on Escape, or through ButtonMessage for a button named
 * "Close", by destroying itself and asking UIManager to show the game menu.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //escape按下
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Close();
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
