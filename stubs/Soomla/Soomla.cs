// Stand-in for the Soomla store plug-in: there is no billing service behind it, so it answers "unpaid".
// It holds what src/Economy.cs and src/Store.cs call, plus two hooks for tests to play the market
// (StoreEvents.RaiseMarketPurchase and RaiseMarketRefund). Those scripts also say `using Soomla;`,
// which the enclosing namespace of Soomla.Store satisfies.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	#region Items

	/// <summary>
	/// An item the market could sell, known by its ID.
	/// </summary>
	public abstract class PurchasableVirtualItem
	{
		public readonly string ID;

		protected PurchasableVirtualItem(string itemId)
		{
			ID = itemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string itemId) : base(itemId)
		{
		}
	}

	/// <summary>
	/// A good bought once and kept. Name, description and price are what a market would show;
	/// nothing here shows them, so they are not kept.
	/// </summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(itemId)
		{
		}
	}

	/// <summary>
	/// The market product an item is sold as. There is no market, so nothing is kept.
	/// </summary>
	public class PurchaseWithMarket
	{
		public PurchaseWithMarket(string productId, double price)
		{
		}
	}

	// The game sells no currencies, currency packs or categories: only the empty arrays of
	// IStoreAssets name these types.
	public abstract class VirtualCurrency
	{
	}

	public abstract class VirtualCurrencyPack
	{
	}

	public abstract class VirtualCategory
	{
	}

	#endregion

	#region Store assets and SoomlaStore

	/// <summary>
	/// What the game hands to SoomlaStore.Initialize (src/Economy.cs implements it).
	/// </summary>
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualGood[] GetGoods();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public static class SoomlaStore
	{
		private static IStoreAssets sAssets;
		private static bool sTransactionsRestored;

		public static void Initialize(IStoreAssets storeAssets)
		{
			sAssets = storeAssets;
		}

		/// <summary>
		/// The good with this ID among the assets given to Initialize, or null.
		/// </summary>
		internal static VirtualGood FindGood(string itemId)
		{
			if (sAssets == null)
			{
				return null;
			}
			foreach (VirtualGood good in sAssets.GetGoods())
			{
				if (good != null && good.ID == itemId)
				{
					return good;
				}
			}
			return null;
		}

		// There is no billing service to start or stop.
		public static void StartIabServiceInBg()
		{
		}

		public static void StopIabServiceInBg()
		{
		}

		/// <summary>
		/// Nothing was ever paid, so nothing is restored; the restore still reports success.
		/// </summary>
		public static void RestoreTransactions()
		{
			sTransactionsRestored = true;
			StoreEvents.RestoreTransactionsFinished(true);
		}

		public static bool TransactionsAlreadyRestored()
		{
			return sTransactionsRestored;
		}
	}

	#endregion

	#region StoreEvents

	public static class StoreEvents
	{
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketRefund;
#pragma warning disable 0067 // There is no market to fail, so this one is never raised.
		public static event Action<int> OnUnexpectedStoreError;
#pragma warning restore 0067
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action<bool> OnRestoreTransactionsFinished;

		internal static void GoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
		{
			if (OnGoodBalanceChanged != null)
			{
				OnGoodBalanceChanged(good, balance, amountAdded);
			}
		}

		internal static void RestoreTransactionsFinished(bool success)
		{
			if (OnRestoreTransactionsFinished != null)
			{
				OnRestoreTransactionsFinished(success);
			}
		}

		// The two methods below exist for tests only, to play the market reporting a purchase or a
		// refund. Nothing in the game or the player calls them; the stand-in itself never does.
		public static void RaiseMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
		{
			if (OnMarketPurchase != null)
			{
				OnMarketPurchase(pvi, payload, extra);
			}
		}

		public static void RaiseMarketRefund(PurchasableVirtualItem pvi)
		{
			if (OnMarketRefund != null)
			{
				OnMarketRefund(pvi);
			}
		}
	}

	#endregion

	#region StoreInventory

	/// <summary>
	/// Balances kept for this run only, starting empty. Only GiveItem and TakeItem change them.
	/// </summary>
	public static class StoreInventory
	{
		private static readonly Dictionary<string, int> sBalances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId)
		{
			int balance;
			return sBalances.TryGetValue(itemId, out balance) ? balance : 0;
		}

		/// <summary>
		/// Nothing is bought: without a billing service the purchase never completes, so no balance
		/// changes and no event is raised.
		/// </summary>
		public static void BuyItem(string itemId)
		{
		}

		public static void GiveItem(string itemId, int amount)
		{
			SetBalance(itemId, GetItemBalance(itemId) + amount);
		}

		/// <summary>
		/// A balance does not go below 0.
		/// </summary>
		public static void TakeItem(string itemId, int amount)
		{
			SetBalance(itemId, Math.Max(0, GetItemBalance(itemId) - amount));
		}

		/// <summary>
		/// Raises OnGoodBalanceChanged when the balance of a good known to the store changes.
		/// </summary>
		private static void SetBalance(string itemId, int balance)
		{
			int old = GetItemBalance(itemId);
			sBalances[itemId] = balance;

			VirtualGood good = SoomlaStore.FindGood(itemId);
			if (balance != old && good != null)
			{
				StoreEvents.GoodBalanceChanged(good, balance, balance - old);
			}
		}
	}

	#endregion
}
