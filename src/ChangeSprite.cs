/*
 * Animates a UISprite by switching to numbered sprite names, each after time seconds, ending back
 * on frame 0, then waits time2 and repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeSprite : MonoBehaviour
{

    public UISprite result;

    public int legth;
    public string name;
    public float time;
    public float time2;
	void Start ()
    {
        StartCoroutine(Changing());
    }
	
	void Update ()
    {
	}

    IEnumerator Changing()
    {
        // With legth 3, this shows name0, name1, name2, then name0 again.
        for(int i = 0; i < legth + 1; i++)
        {
            if(i < legth)
            {
                yield return new WaitForSeconds(time);
                result.ChangeSprite(name + i);
            }
            else
            {
                yield return new WaitForSeconds(time);
                result.ChangeSprite(name + 0);
            }
        }
        yield return new WaitForSeconds(time2);
        // Starts a new cycle, so the animation repeats without end.
        StartCoroutine(Changing());
    }
}
