// Stand-in for the payment service: a billing stand-in that always answers unpaid (only a test's own call may make it
// answer paid). Like a payment service it answers later: on the next frame.
using System;
using UnityEngine;

public static class BillingService
{
	// Seen only by the Tests assembly (InternalsVisibleTo); false outside a test.
	internal static bool AnswerPaid;

	public static void Pay(string orderId, int payIndex, int price, string goodsName, Action<bool> onAnswer)
	{
		bool paid = AnswerPaid;
		Debug.Log("Billing: order " + orderId + ", pay index " + payIndex + ", price " + price + ", goods " + goodsName);
		new GameObject("BillingAnswer").AddComponent<BillingAnswer>().m_answer = () =>
		{
			Debug.Log("Billing: order " + orderId + " -> " + (paid ? "paid" : "unpaid"));
			onAnswer(paid);
		};
	}

	class BillingAnswer : MonoBehaviour
	{
		internal Action m_answer;

		void Update()
		{
			Destroy(gameObject);
			m_answer();
		}
	}
}
