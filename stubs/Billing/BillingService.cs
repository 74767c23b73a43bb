// Stand-in for the payment service: a billing stand-in that always answers unpaid (only a test's own call may make it answer paid).
using UnityEngine;

public static class BillingService
{
	// Seen only by the Tests assembly (InternalsVisibleTo); false outside a test.
	internal static bool AnswerPaid;

	public static bool Pay(string orderId, int payIndex, int price, string goodsName)
	{
		Debug.Log("Billing: order " + orderId + ", pay index " + payIndex + ", price " + price + ", goods " + goodsName + " -> " + (AnswerPaid ? "paid" : "unpaid"));
		return AnswerPaid;
	}
}
