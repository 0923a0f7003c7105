// Stand-in for the Unibill billing service, which is not rebuilt here: it is never ready unless a
// test's own call says so, and it never completes a purchase, so every item stays unpaid.
using System;

namespace Unibill
{
	public class PurchasableItem
	{
		public string Id { get; set; }
		public string LocalId { get; set; }
		public string localizedPriceString { get; set; }
		public decimal priceInLocalCurrency { get; set; }
		public string isoCurrencySymbol { get; set; }
	}

	public class PurchaseFailedEvent
	{
	}

	public static class Unibiller
	{
		public static bool Initialised;

		public static void initiatePurchase(PurchasableItem _item, string _developerPayload)
		{
			Console.WriteLine("Unibill: purchase of " + _item.Id + " asked for; it stays unpaid");
		}
	}
}
