/*
 * Describes the store's goods for Soomla, wires its purchase, refund and balance events, and keeps
 * a static flag telling whether full content is owned. Init runs once, only after the StoreEvents
 * and CoreEvents objects exist, and reads the owned count from the inventory. Every later change
 * to the flag, whether from a purchase, a refund, a balance event or a bonus message, goes through
 * WholeContentBought, which rebuilds scenes on a grant and reloads the current scene.
 */
using Soomla.Store;
using System.Collections.Generic;
using UnityEngine;

public class Economy : IStoreAssets
{
	public const bool TESTING_STORE = false;

	public const int VERSION = 0;
	public const string WHOLE_CONTENT_ID = "whole_content";
	public const string WHOLE_CONTENT_PREMIUM_ID = "whole_content_premium";
	public const string TEST_ID = "android.test.purchased";

	private static Economy instance;

	public static VirtualGood WholeContentItem = new LifetimeVG("Whole Content", "Full access to the game", WHOLE_CONTENT_ID, new PurchaseWithMarket(WHOLE_CONTENT_ID, 4.0));

	public static VirtualGood WholeContentPremiumItem = new LifetimeVG("Whole Content Premium", "Full game and all extensions", WHOLE_CONTENT_PREMIUM_ID, new PurchaseWithMarket(WHOLE_CONTENT_PREMIUM_ID, 5.0));

	private static bool mWholeContentBought = false;

	public static VirtualGood TestItem = new LifetimeVG("Testing in-app", "Test purchase", TEST_ID, new PurchaseWithMarket(TEST_ID, 4.0));

	public static bool WholeContentBought
	{
		get { return mWholeContentBought; }
		set
		{
			// Only a real change has an effect, so assigning the same value again never triggers a
			// second reload.
			if (value != mWholeContentBought)
			{
				mWholeContentBought = value;
				OnWholeContentBoughtChanged(mWholeContentBought);
				App.ReloadScene();
			}
		}
	}

	public static bool IsTrialVersion
	{
		get
		{
			return !WholeContentBought;
		}
	}

	private static bool sInitiated = false;
	/// <summary>
	/// Returns false until both event objects are found, so callers can try again later; after
	/// success, further calls only return true.
	/// </summary>
	public static bool Init()
	{
		GameObject storeObj = GameObject.Find("StoreEvents");
		GameObject coreObj = GameObject.Find("CoreEvents");
		if (!sInitiated && storeObj != null && coreObj != null)
		{
			sInitiated = true;
			instance = new Economy();
			// Handlers are attached before SoomlaStore.Initialize, so any event raised during
			// initialization already reaches them.
			StoreEvents.OnMarketPurchase += instance.OnMarketPurchase;
			StoreEvents.OnMarketRefund += instance.OnMarketRefund;
			StoreEvents.OnUnexpectedStoreError += instance.OnUnexpectedStoreError;
			StoreEvents.OnGoodBalanceChanged += instance.OnGoodBalanceChanged;
			SoomlaStore.Initialize(instance);

			// Sets the field directly and skips the setter, so startup does not reload the scene;
			// one or more items counts as owned.
			mWholeContentBought = (1 <= StoreInventory.GetItemBalance(WHOLE_CONTENT_ID));
			SceneManager.Init();
		}
		return sInitiated;
	}

	public int GetVersion()
	{
		return VERSION;
	}

	public VirtualGood[] GetGoods()
	{
		return new VirtualGood[] { WholeContentItem, WholeContentPremiumItem, TestItem };
	}

	public VirtualCurrency[] GetCurrencies()
	{
		return new VirtualCurrency[] { };
	}

	public VirtualCurrencyPack[] GetCurrencyPacks()
	{
		return new VirtualCurrencyPack[] { };
	}

	public VirtualCategory[] GetCategories()
	{
		return new VirtualCategory[] { };
	}

	/** Event Handlers **/

	public void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
	{
		Console.Log("Economy OnGoodBalanceChanged " + good.ID + " " + balance, false);
		switch (good.ID)
		{
			case WHOLE_CONTENT_ID:
				if (balance >= 1)
				{
					WholeContentBought = true;
				}
				else
				{
					WholeContentBought = false;
				}
				break;
			default:
				break;
		}
	}

	public void OnUnexpectedStoreError(int errorCode)
	{
	}

	public void OnMarketRefund(PurchasableVirtualItem pvi)
	{
		// Both refunds take back a whole_content item, because a premium purchase grants one.
		switch (pvi.ID)
		{
			case WHOLE_CONTENT_ID:
				StoreInventory.TakeItem(WHOLE_CONTENT_ID, 1);
				WholeContentBought = false;
				break;
			case WHOLE_CONTENT_PREMIUM_ID:
				StoreInventory.TakeItem(WHOLE_CONTENT_ID, 1);
				WholeContentBought = false;
				break;
			default:
				break;
		}
	}

	public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		Console.Log("Economy OnMarketPurchase " + pvi.ID, false);
		switch (pvi.ID)
		{
			case WHOLE_CONTENT_ID:
				WholeContentBought = true;
				break;
			case WHOLE_CONTENT_PREMIUM_ID:
				// Premium also grants one whole_content item, so the balance check in Init treats
				// a premium buyer as owning full content on the next start.
				StoreInventory.GiveItem(WHOLE_CONTENT_ID, 1);
				WholeContentBought = true;
				break;
			default:
				break;
		}
	}

	public static void OnWholeContentBoughtChanged(bool pBought)
	{
		if (pBought)
		{
			SceneManager.Init();

			// Passes the first scene of SceneOrder to UserManager.SetReachedSceneToUsers after
			// SceneManager is rebuilt.
			UserManager.SetReachedSceneToUsers(SceneManager.SceneOrder[0]);
		}
	}

	public static bool CheckRightForBonus(NetMessage pNetMessage)
	{
		string substr = "Bonus:[spa]";
		// Acts only when the message contains the bonus marker and content is not yet owned; it
		// returns true only in that case.
		if (pNetMessage.mMessage.Contains(substr) && !WholeContentBought)
		{
			StoreInventory.GiveItem(WHOLE_CONTENT_ID, 1);
			WholeContentBought = true;
			ParentalGate.IsLocked = false;
			Store.MessageStr = App.Language.GetTextValue("MenuStr_About_BonusUnlocked");
			App.LoadScene("store", false);
			return true;
		}
		return false;
	}
}
