/*
 * Loads scene index 1 asynchronously, then destroys itself and shows the game scene. Meanwhile
 * Update enlarges one loadSprite at a time. It counts frames, so the cycle speed depends on the
 * frame rate rather than on Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour 
{
	public Transform[] loadSprite;
	private AsyncOperation async;
	int index = 0;
    float t = 0f;



	void Start () 
    {
		StartCoroutine(Load());
	}

	private IEnumerator Load()
	{
		async = Application.LoadLevelAsync(1);
		yield return async;

		async = null;
		NGUITools.Destroy(gameObject);

		UIManager.UIManagerScript.CloseBackGround();
		UIManager.UIManagerScript.ShowGameScene (-1f);
	}
	
	void Update () 
    {
		t+=0.01f;
		if(t>0.3f)
		{
			t=0f;
			index++;
			if(index>2)
			{
				index = 0;
			}
			
			for(int i=0;i<loadSprite.Length;i++)
			{
				if(i==index)
				{
					loadSprite[i].localScale = new Vector3(60,60,1);
				}
				else
				{
					loadSprite[i].localScale = new Vector3(46,46,1);
				}
			}
		}
	}

	private void OnDestroy()
	{

	}
}
