// Stand-in for the in-app billing Android plug-in. Billing answers on the manager's next frame,
// as the plug-in's messages do: the billing check says supported, and every purchase is answered
// unpaid (purchaseFailedEvent). Only a test's own call (Answer) can make a purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey) { Debug.Log("[Billing] init"); }
	public static void startCheckBillingAvailableRequest() { IABAndroidManager.Queue("supported", null); }

	public static void purchaseProduct(string productId)
	{
		Debug.Log("[Billing] purchase " + productId);
		IABAndroidManager.Queue("failed", productId);
	}
}

public class IABAndroidManager : MonoBehaviour
{
	static readonly Queue<string[]> answers = new Queue<string[]>();

	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void Queue(string outcome, string productId) { answers.Enqueue(new[] { outcome, productId }); }

	void Update()
	{
		while (answers.Count > 0)
		{
			string[] a = answers.Dequeue();
			Answer(a[0], a[1]);
		}
	}

	/// <summary>Raises one billing answer: supported, succeeded, cancelled, refunded or failed.</summary>
	internal static void Answer(string outcome, string productId)
	{
		Debug.Log("[Billing] " + outcome + (productId == null ? "" : " " + productId));
		switch (outcome)
		{
			case "supported": billingSupportedEvent?.Invoke(true); break;
			case "succeeded": purchaseSucceededEvent?.Invoke(productId); break;
			case "cancelled": purchaseCancelledEvent?.Invoke(productId); break;
			case "refunded": purchaseRefundedEvent?.Invoke(productId); break;
			default: purchaseFailedEvent?.Invoke(productId); break;
		}
	}

	internal static void Reset()
	{
		answers.Clear();
		billingSupportedEvent = null;
		purchaseSucceededEvent = purchaseCancelledEvent = purchaseRefundedEvent = purchaseFailedEvent = null;
	}
}

public class IABAndroidEventListener : MonoBehaviour {}
