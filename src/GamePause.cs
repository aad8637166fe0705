/*
 * Runs the pause screen: Awake loads the sound and music sliders from saved user settings, slider
 * changes are passed on to UIManager, and ButtonMessage resumes play, restarts the sub-level,
 * returns to level selection, or saves and quits. Resuming sets UIManager.gameState back to run
 * before destruction so that OnDestroy restores normal time, while the scene-loading coroutines
 * restore the time scale themselves.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏暂停界面
/// </summary>
public class GamePause : MonoBehaviour
{
    public UISlider[] slider;
    public UITweener[] tweenTrans;
    string buttonName;
    AsyncOperation async = null;
    void Awake()
    {
        // Index 0 is the sound slider and index 1 the music slider, so the order in slider must
        // match.
        slider[0].sliderValue = UserData.Instance.user_setting.sound_volume;
        slider[1].sliderValue = UserData.Instance.user_setting.music_volume;
    }
    void SoundChange(float val)
    {
        UIManager.UIManagerScript.SoundChange(val);
    }
    void MusicChange(float val)
    {
        UIManager.UIManagerScript.MusicChange(val);
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        { //Escape按下
            Close();
        }
    }
    void OnDestroy()
    {
        // Close sets the state to run before destroying, so this resumes time on that path; the
        // coroutines set the time scale themselves.
        if (UIManager.gameState == UIManager.GameState.run)
            Time.timeScale = 1;
        async = null;
    }
    void PlayAnimate()
    {
        for (int i = 0; i < tweenTrans.Length; i++)
            tweenTrans[i].Toggle();
    }
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Quit":
                {
                    // Saves through both UIManager and GameData before the application quits.
                    UIManager.SaveData();
                    GameData.Instance.WriteUserData();
                    Application.Quit();
                    break;
                }
            case "ReturnGameLevel":
                {
                    StartCoroutine(ReturnGameLevel());
                    break;
                }
            case "Continue":
            case "Close":
                {
                    Close();
                    break;
                }
            case "Retry":
                {
                    StartCoroutine(Restart());
                    break;
                }
            default:
                break;
        }
    }

    void Close()
    {
        // Set before the destroy so that OnDestroy sees run and resets the time scale.
        UIManager.gameState = UIManager.GameState.run;
        UIManager.UIManagerScript.CloseBackGround();
        NGUITools.Destroy(this.gameObject);
    }
    IEnumerator ReturnMainMenu()
    {
        async = Application.LoadLevelAsync(2);
        yield return async;
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
        UIManager.UIManagerScript.CloseGameScene();
    }
    IEnumerator ReturnGameLevel()
    {
        // Time is restored before loading, since OnDestroy resets it only when the state is run.
        Time.timeScale = 1;
        async = Application.LoadLevelAsync(2);
        yield return async;
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameLevel();
        UIManager.UIManagerScript.CloseGameScene();
    }
    /// <summary>
    /// 游戏重新开始
    /// </summary>
    IEnumerator Restart()
    {
        async = Application.LoadLevelAsync(1);
        yield return async;
        UIManager.UIManagerScript.CloseBackGround();
        UIManager.UIManagerScript.ShowGameScene(-1);
        // Set explicitly for the same reason, after the new game scene has been shown.
        Time.timeScale = 1;
        NGUITools.Destroy(this.gameObject);
    }
}
