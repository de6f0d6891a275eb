using UnityEngine;

/// <summary>
/// Price tag of a shop button: mMoney in game money, and the real-money price per payment channel.
/// </summary>
public class NeedMoney : MonoBehaviour {

	[System.Serializable]
	public class Pay2Money
	{
		public int money;
	}

	public int mMoney;
	public Pay2Money[] pay2Moneys;
}
