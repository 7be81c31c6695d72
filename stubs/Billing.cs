// Stand-in for the billing plugin (Ralvoro.Google.Billing), a billing service that is not rebuilt:
// it answers unpaid. Every purchase is refused and nothing is owned; only a test's own call
// (BillingInventory.AddPurchase) may make an SKU owned. The store's callbacks (ManagerGoogle's
// OnPurchase and OnConsume) are called by a test itself.
using System.Collections.Generic;
using UnityEngine;

namespace Ralvoro.Google.Billing
{
	public class CEvent { }

	public class GooglePurchaseTemplate
	{
		public string m_SKU;
	}

	public static class Billing
	{
		public static bool s_isInited;

		public static void init() { s_isInited = true; }

		public static void consume(string SKU)
		{
			BillingSingletone<BillingListener>.instance.s_inventory.owned.Remove(SKU);
			Host.Print("store: consumed " + SKU);
		}

		internal static void Reset()
		{
			s_isInited = false;
			BillingSingletone<BillingListener>.instance = null;
		}
	}

	public static class BillingSingletone<T> where T : class, new()
	{
		static T current;
		public static T instance { get => current ??= new T(); internal set => current = value; }
	}

	public class BillingListener
	{
		public BillingInventory s_inventory = new BillingInventory();

		public void purchase(string SKU) => Host.Print("store: purchase of " + SKU + " refused (unpaid)");
	}

	public class BillingInventory
	{
		internal readonly HashSet<string> owned = new HashSet<string>();

		public bool IsProductPurchased(string SKU) => owned.Contains(SKU);

		/// <summary>For a test alone: the SKU counts as owned.</summary>
		public void AddPurchase(string SKU) { owned.Add(SKU); }
	}
}
