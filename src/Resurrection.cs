/*
 * Offers the player a revive after death. Start shows the current tank's icon and the number of
 * revives left. A button press records the button's name, toggles the tweens and locks out further
 * presses. AnimateFinished then acts on the recorded name and releases the lock.
 */
using UnityEngine;

public class Resurrection : MonoBehaviour
{
    public UITweener[] tweenTrans;
    private bool isClickButton = false;
    public UILabel ResurrectionNum;
    public UISprite ResurrectionIco;
    private string buttonName = string.Empty;
    void Start()
    {
        // The tank index counts from 0, so tank 0 uses "UI_Shop_Prop_Tank01_Resurrection".
        ResurrectionIco.ChangeSprite("UI_Shop_Prop_Tank0" + (PlayerManager.currentTank + 1) + "_Resurrection");
        ResurrectionNum.text = "X " + UIManager.ResurrectionNum.ToString();
    }
    void PlayAnimate()
    {
        isClickButton = true;
        for (int i = 0; i < tweenTrans.Length; i++)
        {
            tweenTrans[i].Toggle();
        }
    }
    /// <summary>
    /// Acts on the name recorded by ButtonMessage, then clears the name and the lock.
    /// </summary>
    void AnimateFinished()
    {
        switch (buttonName)
        {
            case "Continue":
                {
                    // Continue spends one revive, sets shieldProp to 1, resumes play and time;
                    // with none left it shows the background instead, and the prompt is destroyed
                    // either way.
                    if (UIManager.ResurrectionNum > 0)
                    {
                        UIManager.ResurrectionNum--;
                        UIManager.shieldProp = 1f;
                        PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
                        UIManager.gameState = UIManager.GameState.run;
                        UIManager.useSkill = true;
                        Time.timeScale = 1;
                    }
                    else
                    {
                        UIManager.UIManagerScript.ShowBackGround(0,0);
                    }
                    NGUITools.Destroy(gameObject);
                }
                break;
            case "Return":
                {
                    // Return shows game over with -1 and removes the prompt.
                    UIManager.UIManagerScript.ShowGameOver(-1);
                    NGUITools.Destroy(gameObject);
                }
                break;
            default: break;
        }
        buttonName = string.Empty;
        isClickButton = false;
    }
    void ButtonMessage(GameObject obj)
    {
        // Presses are ignored until AnimateFinished clears the lock.
        if (isClickButton)
            return;
        buttonName = obj.name;
        PlayAnimate();
    }
}
