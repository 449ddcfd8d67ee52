// Stand-in for SOOMLA Store's catalogue types (the game's ExampleAssets is built of them): plain
// holders of a name, a description, an item id and the market product that sells it. Not SOOMLA.
namespace Soomla
{
	public abstract class SoomlaEntity
	{
		public string Name;
		public string Description;
		public string ItemId;

		protected SoomlaEntity(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	/// <summary>How an item is bought: through the phone's market, for a product id and a price.</summary>
	public class PurchaseWithMarket
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public abstract class VirtualGood : SoomlaEntity
	{
		public PurchaseWithMarket PurchaseType;

		protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	/// <summary>Bought once and kept: its balance is never more than 1.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/// <summary>Bought any number of times and used up.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }
}
