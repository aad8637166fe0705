/*
 * Drives one pooled enemy unit: OnEnable resets health and starts a half-second DistanceAndPlayer
 * poll, and the poll's distance result feeds both the per-frame Update and the boss state machine.
 * A hit from ApplyPlayDamage lowers health, shows a blood bar for three seconds and, at zero
 * health, runs the death path. Units with npc_id 5 instead run a timed self-destruct through
 * TNTExplodeWait and TNTExplode. Both death paths update NPCManager counts and then hand the
 * GameObject back to ObjectBuffer. OnDisable cancels the pending Invoke calls, destroys the UI
 * objects this unit created and undoes any boss scaling applied by ChangeAttribute.
 */
using UnityEngine;

public class NPC : MonoBehaviour 
{
	//npc唯一编号（在NPC.xml)
	public int npc_id;
	//npc对应在本场景地图中的编号
	public int index = -1;
	//npc的速度
	public float moveSpeed = 6.0f; 
	//npc的最大血量
	public float maxHealth; 
	//npc的伤害值（在NPC.xml)
	public float damage; 

	/// <summary>
	/// Distance to the player within which a boss switches to Shoot and an npc_id 5 unit starts its
	/// self-destruct.
	/// </summary>
	public float stopDistance = 30f;
	public Transform explosions;
	public GameObject[] deadlySpecialEffect;
	public Animation mAnima;
	public Animator mAmator;

	//记录npc距离主角的距离
	public float npcDis = 1000f;
	/// <summary>
	/// Written by ShowDirection each frame; true only while the screen position lies strictly
	/// inside the screen bounds.
	/// </summary>
	public bool inScreen = false;
	//飞机类型的npc判断次级行为
	private enum BossState { Fly, Move, Shoot, Dead };
	/// <summary>
	/// Per-unit flags whose meaning depends on the type: for npc_id 5, _once[0] marks that the
	/// self-destruct has begun; for a boss, _once[0] marks that the walk animation was started and
	/// _once[1] is true while the player is outside stopDistance.
	/// </summary>
	private bool[] _once = new bool[2];
	//是否是boss
	public int boss;
	//记录自己的状态
	private BossState bossState;
	private Vector3 _screenPos;
	public int coinNum = 1;
	//#region	关于子弹的参数
	public Transform[] bulletPosL;
	public Transform[] bulletPosR;
	public Transform[] guidePosL;
	public Transform[] guidePosR;

	public MuzzleFlashAnimate[] muzzle;   
	private int bulletIndex;
	private int guideIndex;
	/// <summary>
	/// Next allowed fire times for Shoot1, Shoot2 and Shoot3; they start at zero, so the first shot
	/// of each can fire at once.
	/// </summary>
	private float[] fireTime = new float[3];
    //#endregion

	private float _currentHealth; 
	private Transform _thisTransform;
	public NPCAI npcAI;
	public MaterialFlash flash;
	public BulletFlower bulletFlower;
	private MaterialFlash _flash;
	public GameObject bloodBarPrefab;
	private Transform _bloodBar;
	private bool isShowBlood;
	private float showBloodTime;
	private float bombTime;

	public GameObject npcDirePrefab;
	private Transform _npcDire;
	/// <summary>
	/// Set only by ChangeAttribute, so Reset knows whether scale and paraIndex need restoring; it
	/// is separate from the int boss field.
	/// </summary>
	private bool isBoss = false;

	public Transform tntExplode;

	/// <summary>
	/// Sets both maxHealth and current health from blood, but OnEnable overwrites current health
	/// with maxHealth again, so the order of this call relative to activation does not matter for
	/// health.
	/// </summary>
	public void InitData(int index,int npc_id,float blood,float damage,int boss)
	{
		this.index = index;
		this.npc_id = npc_id;
		this.maxHealth = blood;
		this.damage = damage;

		this._currentHealth = blood;
		this.boss = boss;
	}

	void Start()
	{
	}

	void OnEnable()
	{
		if(_thisTransform == null)
			_thisTransform = transform;
		if(flash == null)
			flash = _thisTransform.GetComponent<MaterialFlash>();
		 
		_currentHealth = maxHealth;
		// Distance is polled every 0.5 seconds rather than every frame; until the first poll,
		// npcDis keeps its value from the last use (1000 on a fresh object).
		InvokeRepeating("DistanceAndPlayer",0,0.5f);
		Init();
		//使用原来的材质
		flash.ChangeColor(0);
    }

	void OnDisable()
	{
		// Stops the distance poll and any pending TNTExplodeWait/TNTExplode, so a unit returned to
		// the pool mid-countdown will not explode later.
		CancelInvoke();
		// Only units placed in the scene map (index set, npc_id nonzero) are removed from it.
		if(npc_id != 0 && index != -1)
			NPCManager.RemoveSceneNpc(index);

		if(npc_id == 5) 
			audio.loop = false;

		if(_bloodBar != null)
			GameObject.Destroy(_bloodBar.gameObject);
		if(_npcDire != null)
			GameObject.Destroy(_npcDire.gameObject);

		isShowBlood = false;
		showBloodTime = 0f;
		Reset();
	}

	void OnDestroy()
	{
		if(_bloodBar != null)
			GameObject.Destroy(_bloodBar.gameObject);
		if(_npcDire != null)
			GameObject.Destroy(_npcDire.gameObject);
	}

	/// <summary>
	/// Clears the _once flags on every enable, because pooled objects keep their field values
	/// between uses.
	/// </summary>
	void Init()
	{
		for(int i =0 ;i<_once.Length ; i++)
			_once[i] = false;

		if(npc_id == 5)  //自杀兵
		{
			mAnima.Play("walk");
			mAmator.Play("walk");
		}
		else if(npc_id == 4)  //自爆兵
		{
			// The first drop of object 11 can happen 10 seconds after enabling; Update then spaces
			// later drops 30 seconds apart.
			bombTime = Time.time + 10f;

		}
	}

	/// <summary>
	/// Props to object buffer identifier.
	/// 道具ID转换为OBJECT ID
	/// </summary>
	/// <returns>The to object buffer identifier.</returns>
	/// <param name="prop_id">Prop identifier.</param>
	public int PropIdToObjectBufferId(int prop_id)
	{
		// Maps a prop id to the ObjectBuffer id that spawns it, e.g. prop 3 gives 20; any id
		// outside 1 to 6 gives -1.
		switch (prop_id)
		{
			case 1:
			return 8;
			case 2:
			return 9;
			case 3:
			return 20;
			case 4:
			return 21;
			case 5:
			return 22;
			case 6:
			return 23;
			default:
			return -1;
		}
	}
	//道具
	void InitProp()
	{
		// RandomNpcProp may return null, meaning no drop; a num of zero or less also drops
		// nothing.
		Prop p = NpcPropConfig.Instance.RandomNpcProp(npc_id);
		if(p == null)
		{
			return;
		}
		else
		{
			if(p.num == 1)
			{
				ObjectBuffer.InstantiateObject(PropIdToObjectBufferId(p.prop_id), _thisTransform.position, Quaternion.identity);

			}
			else
			{
				if(p.num > 1)
				{
					for(int i = 0; i< p.num ; i++)
					{
						// The int overload of Random.Range excludes its upper bound, so each copy
						// lands offset by -5 to 4 units on x and z.
						ObjectBuffer.InstantiateObject(PropIdToObjectBufferId(p.prop_id), _thisTransform.position + new Vector3(UnityEngine.Random.Range(-5,5),0,UnityEngine.Random.Range(-5,5)), Quaternion.identity);

					}
				}

			}
		}

	}
	
	void DeadSpecialEffect()
	{
		// Random.Range(0,2) yields 0 or 1, so only the first two entries of deadlySpecialEffect
		// are ever chosen.
		GameObject sp = NGUITools.AddChild(UIManager.SpecialEffect, deadlySpecialEffect[UnityEngine.Random.Range(0,2)]);
		sp.GetComponent<SpecialEffect>().createPos = _thisTransform.position;
	}

	/// <summary>
	/// Any hit of zero or less still costs 1 health, e.g. 30 health hit for 12 leaves 18 and a 0
	/// hit leaves 29.
	/// </summary>
	void ApplyPlayDamage( int damage  )
	{
		if(damage <= 0)
			damage = 1; 
		_currentHealth -= damage; 
		flash.Flash();
		isShowBlood = true;
		showBloodTime = 0f;

        if (_currentHealth <= 0)
        {
			// An npc_id 5 unit killed within 20 units still hurts the player by its damage minus
			// armor, as its own explosion would.
			if(npc_id == 5 && npcDis <= 20)
			{
				float d = this.damage - UserData.Instance.player_attribute.armor;
				PlayerManager.ApplyNPCDamage (d);
			}

				// Counts are lowered before DestroyBufferObject, because ChangeUnitsNum only
				// counts while the GameObject is still active.
				ChangeUnitsNum();			 
				DeadSpecialEffect();
				Instantiate(explosions, _thisTransform.position + new Vector3(0,5,0), explosions.rotation);
				//产生随机道具
				InitProp();
				ObjectBuffer.DestroyBufferObject(gameObject);

			    ObjectBuffer.InstantiateObject(12, _thisTransform.position, Quaternion.Euler(-90f, 0f, 0f));
				// Integer Random.Range excludes 30, so object 28 or 29 is spawned.
				ObjectBuffer.InstantiateObject(Random.Range(28, 30), _thisTransform.position, Quaternion.Euler(-90f, 0f, 0f));

			    PlayerManager.AddScore(10);
        }
	}


	void ShowBloodBar()
	{
		if(_bloodBar == null)
		{
			_bloodBar = NGUITools.AddChild(UIManager.SpecialEffect, bloodBarPrefab).transform;

		}
		// Converts the world position to screen space with the main camera, then into the UI
		// camera's world space, so the bar follows the unit on screen.
		Vector3 ps = Camera.main.WorldToScreenPoint(_thisTransform.position);
		Vector3 wvec =  UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(ps);
		
		_bloodBar.position = new Vector3(wvec.x,wvec.y,1);
		_bloodBar.localPosition += new Vector3(0,50,0);

		
		// Bar width is the health fraction times 60 for a boss or 50 otherwise, e.g. 50 of 200
		// health gives a width of 12.5 for a normal unit.
		if(boss == 1)
		{
			_bloodBar.localScale = new Vector3(_currentHealth / maxHealth * 60,10,1);
			
		}
		else
		{
			_bloodBar.localScale = new Vector3(_currentHealth / maxHealth * 50,5,1);
		}
		NGUITools.SetActive(_bloodBar.gameObject , true);
	}

	void CloseBloodBar()
	{
		NGUITools.SetActive(_bloodBar.gameObject , false);
		
	}
	
	void ShowDirection()
	{




		// Places an edge arrow for off-screen units: on screen the arrow is hidden; otherwise it
		// is created lazily and snapped to the screen edge or corner nearest the unit.
		_screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		Vector3 worldPosition;

		// Strict comparisons, so a position exactly on an edge counts as off screen.
		if (_screenPos.x > 0f && _screenPos.x < Screen.width &&
			_screenPos.y > 0f && _screenPos.y < Screen.height)
		{
			if(null != _npcDire && _npcDire.gameObject.active)
			{
				NGUITools.SetActive(_npcDire.gameObject, false);
			}
			inScreen = true;

		} else {
			inScreen = false;
			//创建2D UI 箭头
			if(_npcDire == null)
			{
				_npcDire = NGUITools.AddChild(UIManager.SpecialEffect, npcDirePrefab).transform;
			}
			if(!_npcDire.gameObject.active)
			{
				NGUITools.SetActive(_npcDire.gameObject, true);
			}
			
			// The four edge cases need the other coordinate strictly inside the screen; the corner
			// cases below use <= and >= to cover the rest.
			if (_screenPos.x < 0f && _screenPos.y < Screen.height && _screenPos.y > 0f) {
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(0f,_screenPos.y,0f));
				_npcDire.localEulerAngles = new Vector3(0f,0f,-90f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
			}
			if(_screenPos.x > Screen.width && _screenPos.y < Screen.height && _screenPos.y > 0f ) {
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width,_screenPos.y,0f));
				_npcDire.localEulerAngles = new Vector3(0f,0f,90f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
			}
			if(_screenPos.y < 0f && _screenPos.x < Screen.width && _screenPos.x > 0f )
			{
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(_screenPos.x,0,0));
				_npcDire.localEulerAngles = new Vector3(0f,0f,0f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
			}
			if(_screenPos.y > Screen.height && _screenPos.x < Screen.width && _screenPos.x > 0f)
			{
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(_screenPos.x, Screen.height, 0));
				_npcDire.localEulerAngles = new Vector3(0f,0f,180f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
			}
			
			// Corner arrows are rotated by multiples of 45 degrees, between the angles used for
			// the two adjoining edges.
			if(_screenPos.x <= 0f && _screenPos.y <= 0f)
			{
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(0,0,0));
				_npcDire.localEulerAngles = new Vector3(0f,0f,-45f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
			}
			if(_screenPos.x >= Screen.width && _screenPos.y <= 0f)
			{
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,0));
				_npcDire.localEulerAngles = new Vector3(0f,0f,45f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
				
			}
			if(_screenPos.x <= 0f && _screenPos.y >= Screen.height)
			{
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
				_npcDire.localEulerAngles = new Vector3(0f,0f,-135f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
				
			}
			if(_screenPos.x >= Screen.width && _screenPos.y >= Screen.height)
			{
				
				worldPosition = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
				_npcDire.localEulerAngles = new Vector3(0f,0f,135f);
				_npcDire.position = new Vector3(worldPosition.x, worldPosition.y, 1);
			}
		}

	}

	/// <summary>
	/// Turns this unit into a boosted variant: a random material colour 1 to 4, a new scale and,
	/// except for npc_id 5, the second bullet pattern set; Reset on disable undoes scale and
	/// pattern.
	/// </summary>
	public void ChangeAttribute(Vector3 scale)
	{
		isBoss = true;
		////随机变身
		flash.ChangeColor(UnityEngine.Random.Range(1,5));
		if(_thisTransform == null)
			_thisTransform = transform;
		_thisTransform.localScale = scale;
		if(npc_id != 5)
		{
			bulletFlower.paraIndex = 1;
		}
	}

	void Reset()
	{
		if(isBoss)
		{
			isBoss = false;
			_thisTransform.localScale = Vector3.one;
			if(npc_id != 5)
			{
				bulletFlower.paraIndex = 0;
			}
		}

	}

	void DistanceAndPlayer()
	{
		if(PlayerManager.playerTransform != null)
		{
			// Each poll sets the boss state or starts npc_id 5's self-destruct; Update then acts
			// on the result every frame.
			npcDis = Vector3.Distance (_thisTransform.position, PlayerManager.playerTransform.position);
			if(npcDis <= stopDistance)
			{
				// A boss within stopDistance clears both flags so the Shoot state starts its
				// attack animation afresh.
				if(boss == 1)
				{
					_once[1] = false;
					_once[0] = false;
					bossState = BossState.Shoot;
				}
				else if(npc_id == 5 && !_once[0])
				{
					_once[0] = true;
					mAnima.Play("stop");
					if(UserData.Instance.user_setting.sound_volume > 0)
					{
						audio.loop = true;
						audio.Play();
					}

					Invoke("TNTExplodeWait" , 0.5f);
				}

			}
			else
			{
				// Between stopDistance and 40 a boss moves; farther away it flies, and _once[1] is
				// set in both cases so Shoot is not re-entered.
				if(boss == 1)
				{
					if(npcDis <= 40)
					{
						_once[1] = true;
						if (!mAnima.IsPlaying ("attack")) 
						{
							_once [0] = false;
							bossState = BossState.Move;
						}
						if(mAmator != null)
						{
							_once[0] = false;
							bossState = BossState.Move;
						}
					}
					else 
					{
						_once[1] = true;
						if(!mAnima.IsPlaying("attack"))
						{
							
							bossState = BossState.Fly;
						}
						bossState = BossState.Fly;
					}
				}
				else if(npc_id == 5)
				{				
					// Until the self-destruct has begun, the unit keeps the "FM" movement; the
					// sound restarts on every poll while sound is on.
					if(!_once[0])
						npcAI.npcMovement = "FM";
					if(UserData.Instance.user_setting.sound_volume > 0)
						audio.Play();
				}
				else 
					npcAI.npcMovement = "FM";
		}
		}
	}

	/// <summary>
	/// Second step of the self-destruct: plays the explode animation, then schedules the blast only
	/// if the unit is still active.
	/// </summary>
	void TNTExplodeWait()
	{
		mAnima.Play("explode");
		mAmator.Play("explode");
		if(gameObject.active)
			Invoke("TNTExplode" , 0.5f);
	}

	void TNTExplode()
	{
		// Blast damage applies only within 20 units, e.g. damage 50 against armor 15 deals 35;
		// unlike a kill by the player, this path gives no score or prop.
		if(npcDis <= 20)
		{
			float d = damage - UserData.Instance.player_attribute.armor;
			PlayerManager.ApplyNPCDamage (d);
		}
		Instantiate(tntExplode, _thisTransform.position + new Vector3(0,5,0), tntExplode.rotation);
		ChangeUnitsNum();
		ObjectBuffer.DestroyBufferObject(gameObject);
		ObjectBuffer.InstantiateObject(12, _thisTransform.position, Quaternion.Euler(-90f, 0f, 0f));
		ObjectBuffer.InstantiateObject(28, _thisTransform.position, Quaternion.Euler(0f, 0f, 0f));
	}

	void ChangeUnitsNum()
	{
		// Both death paths call this before handing the object back to ObjectBuffer; it decrements
		// only while the GameObject is active.
		if(gameObject.active)
		{
			NPCManager.currentSceneNpcSum--;
			// The stored count is cast to int before being decremented.
			NPCManager.leftNpcNum[npc_id] = (int)NPCManager.leftNpcNum[npc_id] - 1;
		}
	}
	void Update () 
	{
		// While the game is not running, the npc_id 5 sound is paused and bulletFlower is
		// disabled; it is re-enabled only for a non-boss within 50 units.
		if(UIManager.gameState != UIManager.GameState.run)
		{
			if(npc_id == 5 && audio.isPlaying)
			{
				audio.Pause();
			}
			if(bulletFlower != null)
			{
				bulletFlower.enabled = false;
			}
			return;
		}
		// The bar stays visible for 3 seconds after the last hit, since each hit resets
		// showBloodTime to zero.
		if(isShowBlood)
		{
			showBloodTime += Time.deltaTime;
			if(showBloodTime > 3)
			{
				CloseBloodBar();
				isShowBlood = false;
			}
			else
			{
				ShowBloodBar();
			}
		}

		ShowDirection();
			if(boss == 0)
		{
			if(npcDis <= 50)
			{
				if(bulletFlower != null)
					bulletFlower.enabled = true;

				if(npc_id == 4)
				{
					// This check runs only while within 50 units, so a unit entering range after
					// its timer has passed drops a bomb at once.
					if(Time.time > bombTime)
					{
						bombTime = Time.time + 30;
						ObjectBuffer.InstantiateObject(11, _thisTransform.position, _thisTransform.rotation);

					}
				}
			}
		}

		if(boss == 1)
		{
			// Boss states are set by DistanceAndPlayer; Fly moves at 40 units per second and turns
			// fast, Move goes at 10 and turns more slowly, and Shoot only turns.
			switch(bossState)
			{
			case BossState.Fly:
				muzzle[0].fireRender.enabled = false;
				muzzle[1].fireRender.enabled = false;
				// _once[0] keeps the walk animation from restarting each frame; the Animator
				// branch runs only when the first branch did not set the flag this frame.
				if(!mAnima.IsPlaying("walk") && !_once[0])
				{
					_once[0] = true;
					mAnima.Play("walk");
				}
				if(!_once[0])
				{
					_once[0] = true;
					mAmator.Play("walk");
				}
				// In Fly, guided shots from Shoot3 start only within 100 units.
				if(npcDis <= 100)
				{
					Shoot3();
				}
				// Only the yaw toward the player is kept, so the boss turns on the spot without
				// tilting; Slerp by deltaTime times a rate eases the turn.
				Quaternion eularangles = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0f, eularangles.eulerAngles.y, 0f), Time.deltaTime * 10);
				_thisTransform.Translate(Vector3.forward * Time.deltaTime * 40);
				break;
			case BossState. Move:
				muzzle[0].fireRender.enabled = false;
				muzzle[1].fireRender.enabled = false;
				if(!mAnima.IsPlaying("walk"))
				{
					mAnima.Play("walk");
				}
				mAmator.Play("walk");
				Shoot3();
				Quaternion eulerangles = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0f, eulerangles.eulerAngles.y, 0f), Time.deltaTime * 4);
				_thisTransform.Translate(Vector3.forward * Time.deltaTime * 10);
				break;
			case BossState.Shoot:
				// Starts the attack animation if it is not playing; once it plays, the muzzles
				// show and both guns fire.
				if(!mAnima.IsPlaying("attack") && !_once[1])
				{
						mAnima.Play("attack");
				}else
				{
					muzzle[0].fireRender.enabled = true;
					muzzle[1].fireRender.enabled = true;
					Shoot1();
					Shoot2();
				}

				// _once[1] is false in Shoot, so this branch starts the Animator attack each
				// frame.
				if(!_once[1])
				{
						mAmator.Play("attack");
				}else
				{
					muzzle[0].fireRender.enabled = true;
					muzzle[1].fireRender.enabled = true;
					Shoot1();
					Shoot2();
				}

				Quaternion euler = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0f, euler.eulerAngles.y, 0f), Time.deltaTime * 10);
				break;
			}
		}
	
	}

    
	/*******************Boss开枪********************/
	void Shoot1()
	{
		UnityEngine.MonoBehaviour.print("Shooot1111111");
		Debug.Log("Shoot1");

		// Fires object 26 from the matching left and right points every 0.2 seconds, cycling
		// through them.
		if(Time.time >= fireTime[0])
		{
			fireTime[0] = Time.time + 0.2f;
			GameObject bulletL = ObjectBuffer.InstantiateObject (26, bulletPosL [bulletIndex].position, bulletPosL[bulletIndex].rotation);
			bulletL.GetComponent<Bullet> ().setDamage (damage);
				
			GameObject bulletR = ObjectBuffer.InstantiateObject (26, bulletPosR [bulletIndex].position, bulletPosR[bulletIndex].rotation);
			bulletR.GetComponent<Bullet> ().setDamage (damage);
			// The index wraps on bulletPosL's length, so bulletPosR must have at least as many
			// points.
			if (bulletIndex >= bulletPosL.Length - 1)
				bulletIndex = 0;
			else
				bulletIndex++;
		}
	}
	void Shoot2()
	{

		UnityEngine.MonoBehaviour.print("Shoot2222222");
		Debug.Log("DayinShoot2");
		// Fires object 24 every 1.5 seconds; guideIndex is shared with Shoot3, so both step
		// through the same guide points.
		if (Time.time >= fireTime[1])
		{
			fireTime[1] = Time.time + 1.5f;
			GameObject bulletL = ObjectBuffer.InstantiateObject(24, guidePosL[guideIndex].position, guidePosL[guideIndex].rotation);
			bulletL.GetComponent<Bullet>().setDamage(damage);

			GameObject bulletR = ObjectBuffer.InstantiateObject(24, guidePosR[guideIndex].position, guidePosR[guideIndex].rotation);
			bulletR.GetComponent<Bullet>().setDamage(damage);

			if (guideIndex >= guidePosL.Length - 1)
				guideIndex = 0;
			else
				guideIndex++;
		}
    }
    void Shoot3()
    {
		// Fires object 25 every 1.5 seconds on its own timer, using and advancing the same
		// guideIndex as Shoot2.
		if (Time.time >= fireTime[2])
		{
			fireTime[2] = Time.time + 1.5f;
			GameObject bulletL = ObjectBuffer.InstantiateObject(25, guidePosL[guideIndex].position, guidePosL[guideIndex].rotation);
			bulletL.GetComponent<Bullet>().setDamage(damage);

			GameObject bulletR = ObjectBuffer.InstantiateObject(25, guidePosR[guideIndex].position, guidePosR[guideIndex].rotation);
			bulletR.GetComponent<Bullet>().setDamage(damage);

			if (guideIndex >= guidePosL.Length - 1)
				guideIndex = 0;
			else
				guideIndex++;
		}
    }
}
