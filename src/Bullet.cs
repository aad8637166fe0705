using UnityEngine;

/// <summary>
/// A pooled unit bullet: flies forward, hurts the player within hitRadius, and returns to the pool
/// on a hit or after lifeTime.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float speed = 40f;
	public float hitRadius = 5f;
	public float lifeTime = 3f;
	private float damage;
	private float endTime;

	public void setDamage(float d)
	{
		damage = d;
	}

	void OnEnable()
	{
		endTime = Time.time + lifeTime;
	}

	void Update()
	{
		if(UIManager.gameState != UIManager.GameState.run)
			return;
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		if(PlayerManager.playerTransform != null && Vector3.Distance(transform.position, PlayerManager.playerTransform.position) <= hitRadius)
		{
			PlayerManager.ApplyNPCDamage(damage - UserData.Instance.player_attribute.armor);
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
		else if(Time.time > endTime)
			ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
