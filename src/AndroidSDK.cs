using UnityEngine;

/// <summary>
/// The game's side of the Android orders: each order goes to the activity's makeOrder with the
/// product_id of its MoneyGold entry; obj is the screen that ordered, and the answer (through
/// MMPurchase) is read against it.
/// </summary>
public class AndroidSDK : MonoBehaviour
{
	public static GameObject obj;
	public static AndroidSDK Instance;
	public int full_blood_id = 8;
	public int big_suprise_id = 9;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>A gold pack; MoneyGoldShop shows its loading wheel while the order runs.</summary>
	public void MoneyGold(int id)
	{
		MoneyGoldShop shop = obj.GetComponent<MoneyGoldShop>();
		if (shop != null)
		{
			shop.panels[2].enabled = true;
			shop.panels[2].transform.localScale = Vector3.one;
			shop.StartCoroutine("SpinWheelLoading");
		}
		MakeOrder(id);
	}
	public void FullBlood()
	{
		MakeOrder(full_blood_id);
	}
	public void BigSuprise()
	{
		MakeOrder(big_suprise_id);
	}

	public static void MakeOrder(int money_gold_id)
	{
		MoneyGold money_gold = (MoneyGold)MoneyGoldConfig.Instance.money_gold_list[money_gold_id];
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.CallStatic("makeOrder", jo, money_gold.product_id, 1);
			}
		}
	}

	/// <summary>A paid answer grants what was bought; an unpaid one grants nothing and stops the wheel.</summary>
	public void PayResult(string product_id, bool paid)
	{
		GameObject screen = obj;
		MoneyGold money_gold = null;
		foreach (MoneyGold mg in MoneyGoldConfig.Instance.money_gold_list.Values)
		{
			if (mg.product_id == product_id)
				money_gold = mg;
		}
		if (screen == null || money_gold == null)
			return;
		MoneyGoldShop shop = screen.GetComponent<MoneyGoldShop>();
		if (!paid)
		{
			if (shop != null)
				shop.StopSpinWheel();
			return;
		}
		obj = null;
		if (money_gold.id == full_blood_id)
		{
			PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
			UIManager.gameState = UIManager.GameState.run;
			Time.timeScale = 1;
			screen.GetComponent<ReviveShop>().Close();
			return;
		}
		UserData.Instance.player_gold_num += money_gold.gold;
		if (money_gold.item_id != 0)
			UserData.Instance.AddUserProp(money_gold.item_id, money_gold.item_num, 1f);
		GameData.Instance.WriteUserData();
		if (shop != null)
			shop.ShowAddGold(money_gold.gold);
		if (screen.GetComponent<SureShop>() != null)
			screen.GetComponent<SureShop>().Close();
		if (screen.GetComponent<LevelShop>() != null)
			screen.GetComponent<LevelShop>().Close();
	}
}
