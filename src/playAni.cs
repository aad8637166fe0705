/*
 * Loops through the clips endlessly: each coroutine run plays one clip, waits its length, advances
 * the index, then starts a fresh run.
 */
using UnityEngine;
using System.Collections;

public class playAni : MonoBehaviour {
    public AnimationClip[] animaClip;//动画片段组数组
    public Animation anima;
    private int clipIndex = 0;
    void Start()
    {
        StartCoroutine("play");
    }
    void Update(){
    }
    IEnumerator play() {
        anima.Play(animaClip[clipIndex].name);
        yield return new WaitForSeconds(animaClip[clipIndex].length);//延迟动画时间
        // Wraps after the last clip, so with three clips the index goes 2 to 0.
        clipIndex = (clipIndex + 1) % animaClip.Length;//顺序执行动画
        StartCoroutine("play");
    }
}
