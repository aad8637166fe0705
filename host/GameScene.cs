using System.Linq;
using UnityEngine;

/// <summary>Scene 1, the game: the player's tank, a camera looking down on it, NPCManager and the pool.</summary>
public static partial class Scenes
{
	/// <summary>The pool's prefabs by id, made once (they stay in the kept prefab holder).</summary>
	static GameObject[] pool;

	static void BuildGameScene()
	{
		Build.Go("Tank").AddComponent<PlayerManager>();
		GameObject cam = Build.Go("Main Camera");
		cam.tag = "MainCamera";
		// Looks down on the x-z plane: 40 units above and below, 71 to the sides of the tank, so units
		// placed at NPCManager's spawn distance (80) start off screen.
		cam.AddComponent<Camera>().orthographicSize = 40f;
		cam.transform.position = new Vector3(0, 100, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Build.Go("NPCManager").AddComponent<NPCManager>();
		if (pool == null || pool[0] == null) pool = PoolPrefabs();
		Build.Go("ObjectBuffer").AddComponent<ObjectBuffer>().prefabs = pool;
	}

	/// <summary>8, 9, 20-23 dropped props, 11 bomb, 12 and 28/29 remains, 24-26 bullets, 31-36 units (30 + npc_id).</summary>
	static GameObject[] PoolPrefabs()
	{
		var p = new GameObject[37];
		for (int i = 0; i <= 30; i++)
			p[i] = Build.Prefab(i == 11 ? "Bomb" : i == 12 || i >= 28 ? "Remains" + i : i >= 24 && i <= 26 ? "Bullet" + i
				: i == 8 || i == 9 || i >= 20 && i <= 23 ? "Prop" + i : "Object" + i);
		for (int i = 24; i <= 26; i++) p[i].AddComponent<Bullet>();
		Transform explosion = Build.Prefab("Explosion").transform, tnt = Build.Prefab("TNTExplosion").transform;
		GameObject bar = Build.Prefab("BloodBar"), arrow = Build.Prefab("Arrow");
		bar.AddComponent<UISprite>();
		arrow.AddComponent<UISprite>();
		GameObject[] effects = { Build.Prefab("DeadEffect1"), Build.Prefab("DeadEffect2") };
		foreach (GameObject e in effects) e.AddComponent<SpecialEffect>();
		for (int id = 1; id <= 6; id++)
		{
			GameObject u = p[30 + id] = Build.Prefab("Unit" + id);
			NPC npc = u.AddComponent<NPC>();
			npc.npcAI = u.AddComponent<NPCAI>();
			npc.flash = u.AddComponent<MaterialFlash>();
			npc.flash.rend = u.AddComponent<Renderer>();
			npc.mAnima = u.AddComponent<Animation>();
			npc.mAmator = u.AddComponent<Animator>();
			npc.explosions = explosion;
			npc.tntExplode = tnt;
			npc.deadlySpecialEffect = effects;
			npc.bloodBarPrefab = bar;
			npc.npcDirePrefab = arrow;
			if (id == 5)
			{
				// The suicide unit walks in closer than its blast radius (20) before it goes off.
				u.AddComponent<AudioSource>();
				npc.stopDistance = 15f;
				continue;
			}
			npc.bulletFlower = u.AddComponent<BulletFlower>();
			npc.bulletFlower.enabled = false;
			if (id != 6) continue;
			npc.muzzle = new[] { Build.Add<MuzzleFlashAnimate>(u, "MuzzleL"), Build.Add<MuzzleFlashAnimate>(u, "MuzzleR") };
			foreach (MuzzleFlashAnimate m in npc.muzzle) m.fireRender = m.gameObject.AddComponent<Renderer>();
			npc.bulletPosL = Points(u, "BulletL", -3f);
			npc.bulletPosR = Points(u, "BulletR", 3f);
			npc.guidePosL = Points(u, "GuideL", -5f);
			npc.guidePosR = Points(u, "GuideR", 5f);
		}
		return p;
	}

	/// <summary>Two mount points on one side of the boss, facing forward.</summary>
	static Transform[] Points(GameObject unit, string name, float x)
	{
		return new[] { 3f, 6f }.Select(z =>
		{
			Transform t = Build.Go(name, unit).transform;
			t.localPosition = new Vector3(x, 0, z);
			return t;
		}).ToArray();
	}
}
