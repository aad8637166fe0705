using UnityEngine;

/// <summary>
/// While enabled, fires a ring of bullets (pool id 24) around the unit every interval, one of
/// them aimed at the player: 4 with paraIndex 0, 8 with paraIndex 1.
/// </summary>
public class BulletFlower : MonoBehaviour
{
	public int paraIndex;
	public float interval = 2f;
	private float nextTime;
	private NPC npc;

	void Awake()
	{
		npc = GetComponent<NPC>();
	}

	void Update()
	{
		if(Time.time < nextTime || PlayerManager.playerTransform == null)
			return;
		nextTime = Time.time + interval;
		int n = paraIndex == 1 ? 8 : 4;
		float yaw = Quaternion.LookRotation(PlayerManager.playerTransform.position - transform.position).eulerAngles.y;
		for(int i = 0; i < n; i++)
		{
			GameObject b = ObjectBuffer.InstantiateObject(24, transform.position, Quaternion.Euler(0f, yaw + i * 360f / n, 0f));
			b.GetComponent<Bullet>().setDamage(npc.damage);
		}
	}
}
