// Stand-in for the in-app billing service (the store): connects, knows only prices a test set,
// and answers purchases unpaid unless a test said to answer paid.
using System;
using System.Collections.Generic;

public static class InAppBilling
{
	private static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
	private static bool paid;

	public static void Connect(Action<bool> onConnected)
	{
		Console.WriteLine("[InAppBilling] connected");
		onConnected?.Invoke(true);
	}

	public static string GetPrice(string productId) => prices.TryGetValue(productId, out string price) ? price : null;

	public static void Purchase(string productId, Action<bool> onResult)
	{
		Console.WriteLine("[InAppBilling] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
		onResult?.Invoke(paid);
	}

	// For tests only.
	public static void SetPrice(string productId, string price) => prices[productId] = price;

	public static void AnswerPaid(bool answer) => paid = answer;
}
