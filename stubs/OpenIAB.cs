// Stand-in for the OpenIAB billing plug-in (OnePF): no store here. Every purchase answers unpaid; only a
// test's own code may set paysForTest, and then the purchase succeeds at once.
using System;

namespace OnePF
{
	public class Purchase
	{
		public string Sku { get; internal set; }
	}

	public static class OpenIAB
	{
		/// <summary>Set only by a test.</summary>
		public static bool paysForTest;

		public static void purchaseProduct (string sku)
		{
			if (paysForTest && OpenIABEventManager.purchaseSucceededEvent != null)
				OpenIABEventManager.purchaseSucceededEvent (new Purchase { Sku = sku });
		}
	}

	public static class OpenIABEventManager
	{
		public static Action<Purchase> purchaseSucceededEvent;
	}
}
