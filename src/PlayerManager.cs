using UnityEngine;

/// <summary>
/// The player's tank: health and attack from UserData, Space fires at the nearest unit in range,
/// Escape pauses; losing all health ends the run. Targets are the units NPCManager placed.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public enum PlayerState { Live, Dead, Resurrection }
	public static Transform playerTransform;
	public static int currentTank;
	public static PlayerState playerState;
	public static int score;
	private static PlayerManager instance;

	public float health;
	public float attack;
	public float range = 100f;
	private float maxHealth;

	void Awake()
	{
		instance = this;
		playerTransform = transform;
		playerState = PlayerState.Live;
		score = 0;
		UserData.Instance.player_attribute.RefreshAttributes();
		maxHealth = health = UserData.Instance.player_attribute.health;
		attack = UserData.Instance.player_attribute.attack;
	}

	/// <summary>A hit that armor outweighs does nothing (it never heals).</summary>
	public static void ApplyNPCDamage(float d)
	{
		if(d <= 0 || UIManager.gameState != UIManager.GameState.run || playerState != PlayerState.Live)
			return;
		instance.health -= d;
		if(instance.health > 0)
			return;
		playerState = PlayerState.Dead;
		UIManager.gameState = UIManager.GameState.GameOver;
		Time.timeScale = 0;
		if(UIManager.ResurrectionNum > 0)
			UIManager.UIManagerScript.ShowResurrection(-1);
		else
			UIManager.UIManagerScript.ShowReviveShop(-1);
	}

	public static void AddScore(int n)
	{
		score += n;
	}

	void Update()
	{
		if(playerState == PlayerState.Resurrection)
		{
			health = maxHealth;
			playerState = PlayerState.Live;
		}
		// A screen that freezes play (a hint shop keeps the state run) takes the keys.
		if(UIManager.gameState != UIManager.GameState.run || Time.timeScale == 0)
			return;
		if(Input.GetKeyDown(KeyCode.Space))
			Fire();
		if(Input.GetKeyUp(KeyCode.Escape))
			UIManager.UIManagerScript.ShowGamePause(-1);
	}

	void Fire()
	{
		NPC target = null;
		float best = range;
		foreach(NPC npc in NPCManager.sceneNpc.Values)
		{
			float d = Vector3.Distance(npc.transform.position, transform.position);
			if(npc.gameObject.active && d <= best)
			{
				best = d;
				target = npc;
			}
		}
		if(target != null)
			target.gameObject.SendMessage("ApplyPlayDamage", (int)attack);
	}
}
