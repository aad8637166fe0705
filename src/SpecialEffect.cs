using UnityEngine;

/// <summary>
/// A UI effect under UIManager.SpecialEffect, placed at createPos's screen point, removed after
/// lifeTime.
/// </summary>
public class SpecialEffect : MonoBehaviour
{
	public Vector3 createPos;
	public float lifeTime = 1f;

	void Start()
	{
		Vector3 p = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(createPos));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
		Invoke("Remove", lifeTime);
	}

	void Remove()
	{
		Destroy(gameObject);
	}
}
