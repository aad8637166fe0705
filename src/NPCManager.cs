using System.Collections;
using UnityEngine;

/// <summary>
/// Places the current sub-level's units around the player and wins the level when none is left.
/// </summary>
public class NPCManager : MonoBehaviour
{
	public static int currentSceneNpcSum;
	//npc_id -> units of that type still alive (boxed int)
	public static Hashtable leftNpcNum = new Hashtable();
	//index -> NPC placed in this scene
	public static Hashtable sceneNpc = new Hashtable();
	public float spawnDistance = 80f;

	void Start()
	{
		currentSceneNpcSum = 0;
		leftNpcNum = new Hashtable();
		sceneNpc = new Hashtable();
		int total = 0;
		foreach(SubLevelNpc s in GameLevel.current_sub_level_info.npc_list)
			total += s.num;
		Vector3 player = PlayerManager.playerTransform.position;
		int index = 0;
		foreach(SubLevelNpc s in GameLevel.current_sub_level_info.npc_list)
		{
			NpcInfo info = (NpcInfo)NpcConfig.Instance.npc_list[s.npc_id];
			leftNpcNum[s.npc_id] = (leftNpcNum[s.npc_id] == null ? 0 : (int)leftNpcNum[s.npc_id]) + s.num;
			for(int i = 0; i < s.num; i++, index++)
			{
				// Units start evenly spread on a circle around the player, facing it.
				Vector3 pos = player + Quaternion.Euler(0f, index * 360f / total, 0f) * Vector3.forward * spawnDistance;
				GameObject go = ObjectBuffer.InstantiateObject(info.object_id, pos, Quaternion.LookRotation(player - pos));
				NPC npc = go.GetComponent<NPC>();
				npc.InitData(index, s.npc_id, info.blood, info.damage, info.boss);
				if(s.scale > 1)
					npc.ChangeAttribute(new Vector3(s.scale, s.scale, s.scale));
				sceneNpc[index] = npc;
				currentSceneNpcSum++;
			}
		}
	}

	public static void RemoveSceneNpc(int index)
	{
		sceneNpc.Remove(index);
	}

	void Update()
	{
		if(UIManager.gameState == UIManager.GameState.run && currentSceneNpcSum <= 0)
		{
			UIManager.gameState = UIManager.GameState.GameWin;
			UIManager.UIManagerScript.ShowGameOver(-1);
		}
	}
}
