// Stand-in for SOOMLA Store (in-app billing): not SOOMLA and no real market. SoomlaStore keeps the
// game's assets; StoreInventory buys through SoomlaStore.Market, which answers unpaid, so no
// balance ever changes. Only code in tests/ may plug a paying market. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<bool> OnRestoreTransactionsFinished;

		internal static void SoomlaStoreInitialized() => OnSoomlaStoreInitialized?.Invoke();
		internal static void RestoreTransactionsFinished(bool success) => OnRestoreTransactionsFinished?.Invoke(success);

		static StoreEvents()
		{
			World.OnReset += () => { OnSoomlaStoreInitialized = null; OnRestoreTransactionsFinished = null; };
		}
	}

	public static class SoomlaStore
	{
		/// <summary>The phone's market: given a product id, answers whether it was paid for.</summary>
		public static Func<string, bool> Market = Unpaid;

		/// <summary>The market of this stand-in: nothing is ever paid for.</summary>
		public static bool Unpaid(string productId) => false;

		internal static IStoreAssets Assets;

		static SoomlaStore()
		{
			World.OnReset += () => { Assets = null; Market = Unpaid; };
		}

		public static void Initialize(IStoreAssets storeAssets)
		{
			Assets = storeAssets;
			Debug.Log("SoomlaStore initialized, version " + storeAssets.GetVersion());
			StoreEvents.SoomlaStoreInitialized();
		}

		public static void RestoreTransactions()
		{
			StoreEvents.RestoreTransactionsFinished(Assets != null);
		}
	}

	public static class StoreInventory
	{
		static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		static StoreInventory()
		{
			World.OnReset += balances.Clear;
		}

		static VirtualGood Find(string itemId)
		{
			VirtualGood good = SoomlaStore.Assets?.GetGoods().FirstOrDefault(g => g.ItemId == itemId);
			if (good == null) Debug.LogError("SOOMLA StoreInventory: no item with id " + itemId);
			return good;
		}

		public static void BuyItem(string itemId)
		{
			VirtualGood good = Find(itemId);
			if (good == null) return;
			string product = good.PurchaseType.ProductId;
			if (!SoomlaStore.Market(product))
			{
				Debug.Log("SOOMLA market: " + product + " was not paid for");
				return;
			}
			balances[itemId] = good is LifetimeVG ? 1 : GetItemBalance(itemId) + 1;
			Debug.Log("SOOMLA market: " + product + " paid, balance of " + itemId + " is " + balances[itemId]);
		}

		public static int GetItemBalance(string itemId) => balances.TryGetValue(itemId, out int n) ? n : 0;

		public static void TakeItem(string itemId, int amount)
		{
			if (Find(itemId) == null) return;
			balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);
		}
	}
}
