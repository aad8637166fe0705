using UnityEngine;

/// <summary>
/// Moves a unit by its npcMovement: "FM" walks toward the player at the NPC's moveSpeed and stops
/// at its stopDistance.
/// </summary>
public class NPCAI : MonoBehaviour
{
	public string npcMovement = "";
	private NPC npc;

	void Awake()
	{
		npc = GetComponent<NPC>();
	}

	void Update()
	{
		if(UIManager.gameState != UIManager.GameState.run || npcMovement != "FM" || PlayerManager.playerTransform == null)
			return;
		Vector3 to = PlayerManager.playerTransform.position - transform.position;
		if(to.magnitude <= npc.stopDistance)
			return;
		transform.rotation = Quaternion.LookRotation(to);
		transform.position += to.normalized * npc.moveSpeed * Time.deltaTime;
	}
}
