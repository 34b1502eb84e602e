// Stand-in for the app store's billing (in-app purchases): no store here, so every purchase answers unpaid,
// unless a test's own call to PayNext has the store pay the next one.
using UnityEngine;

namespace Billing
{
	public static class Store
	{
		private static bool payNext;
		private static int orders;

		/// <summary>The next purchase is paid. Only tests call this.</summary>
		public static void PayNext()
		{
			payNext = true;
		}

		/// <summary>Buys productId: the order number when paid, null when unpaid.</summary>
		public static string Purchase(string productId)
		{
			bool paid = payNext;
			payNext = false;
			Engine.Log("Store purchase " + productId + (paid ? ": paid" : ": unpaid"));
			if (!paid)
			{
				return null;
			}
			orders++;
			return "ORDER-" + orders;
		}
	}
}
