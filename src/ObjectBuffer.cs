using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's pool: copies of prefabs[id] are reused once deactivated, so NPC's
/// OnEnable/OnDisable run on every reuse.
/// </summary>
public class ObjectBuffer : MonoBehaviour
{
	public GameObject[] prefabs;
	private static ObjectBuffer instance;
	private List<GameObject>[] copies;

	void Awake()
	{
		instance = this;
		copies = new List<GameObject>[prefabs.Length];
		for(int i = 0; i < copies.Length; i++)
			copies[i] = new List<GameObject>();
	}

	public static GameObject InstantiateObject(int id, Vector3 pos, Quaternion rot)
	{
		foreach(GameObject go in instance.copies[id])
		{
			if(!go.active)
			{
				go.transform.position = pos;
				go.transform.rotation = rot;
				go.SetActive(true);
				return go;
			}
		}
		GameObject copy = (GameObject)Instantiate(instance.prefabs[id], pos, rot);
		instance.copies[id].Add(copy);
		return copy;
	}

	public static void DestroyBufferObject(GameObject go)
	{
		go.SetActive(false);
	}
}
