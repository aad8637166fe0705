using UnityEngine;

/// <summary>
/// Receives the Android activity's answer to an order (UnitySendMessage to this object): "product_id,1"
/// when paid, "product_id,0" when not. obj is HintShop while its order runs; other orders are
/// AndroidSDK's.
/// </summary>
public class MMPurchase : MonoBehaviour
{
	public static GameObject obj;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnBillingFinish(string result)
	{
		string[] parts = result.Split(',');
		bool paid = parts[1] == "1";
		if (obj == null)
		{
			AndroidSDK.Instance.PayResult(parts[0], paid);
			return;
		}
		HintShop hint = obj.GetComponent<HintShop>();
		obj = null;
		if (paid)
		{
			MoneyProp money_prop = MoneyPropConfig.Instance.getMoneyPropByPropName(hint.prop_name);
			UserData.Instance.AddUserProp(money_prop.prop_id, money_prop.num, money_prop.ratio);
			GameData.Instance.WriteUserData();
			hint.Close();
		}
	}
}
