using UnityEngine;

public class StartoLg : MonoBehaviour {
	private float time_now;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled time, so the splash stays up while Time.timeScale is 0.
		time_now += Time.deltaTime;
		if (time_now > 3f) {
			NGUITools.Destroy (gameObject);
		}
	}
}
