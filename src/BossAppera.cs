using UnityEngine;

public class BossAppera : MonoBehaviour{

public GameObject SeeBoss;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so the preview hides once the state leaves SelectLevel.
        if (UIManager.gameState == UIManager.GameState.SelectLevel)
        {
            SeeBoss.SetActive(true);
        }
        else
        {
            SeeBoss.SetActive(false);
        }
	}
}
