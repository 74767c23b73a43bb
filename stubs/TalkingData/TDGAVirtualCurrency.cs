// Stand-in for TalkingData's TDGAVirtualCurrency: an analytics stand-in that only logs the charge events.
using UnityEngine;

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TalkingData OnChargeRequest: order " + orderId + ", item " + iapId + ", " + currencyAmount + " " + currencyType + ", virtual " + virtualCurrencyAmount + ", payment " + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TalkingData OnChargeSuccess: order " + orderId);
	}
}
