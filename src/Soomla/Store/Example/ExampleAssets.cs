using UnityEngine;
using Soomla;
using Soomla.Store;

namespace Soomla.Store.Example {
	/// <summary>
	/// The game's economy.
	/// </summary>
	public class ExampleAssets : IStoreAssets {
		

		public const string THOUSENDSUGAR_PRODUCT_ID = "1000.candys";
		
		public const string FIVETHOUSENDSUGAR_PRODUCT_ID = "5000.ff";
    public const string TENTHOUSENDSUGAR_PRODUCT_ID = "3900.candys";
		public const string FIFTYTHOUSENDSUGAR_PRODUCT_ID = "5600.candys";
    public const string FIFTYTHOUSENDSUGARRR_PRODUCT_ID = "7500.candys";
    public const string NOADS_PRODUCT_ID = "noads";
  

		
		public static VirtualGood NoAds=new LifetimeVG(
			"no ads", "remove ads", // name and description of item for showing to the user
			"no_ads", // identification of the item
			new PurchaseWithMarket("noads", 0.99) // the type of operating the purchase
			);
		/* Virtual Goods */
		public static VirtualGood ThousandSugar = new SingleUseVG(
			"1000 candy", // name and description of item for showing to the user
			"1000 candy currency", 
			"1000.candys", //the item identification
			new PurchaseWithMarket("1000.candys", 0.99) // the item identification and the price of the item
			);
		
		
		
		
    public static VirtualGood FiveThousandSugar = new SingleUseVG(
			"5000 fishfood", // name and description of item for showing to the user
        "5000 fishfood currency",
        "5000.ff", //the item identification
								new PurchaseWithMarket("5000.ff", 0.99)
			);
		
     public static VirtualGood TenThousandSugar = new SingleUseVG(
			"3900 candy", // name and description of item for showing to the user
        "3900 candy currency",
        "3900.candys", //the item identification
								new PurchaseWithMarket("3900.candys", 2.99)
			);
    public static VirtualGood FiftyThousandSugar = new SingleUseVG(
			"5600 candy", // name and description of item for showing to the user
        "5600 candy currency",
        "2200.candys", //the item identification
								new PurchaseWithMarket("5600.candys", 3.99)
			);
    public static VirtualGood FiftyThousandSugarr = new SingleUseVG(
			"7500 candy", // name and description of item for showing to the user
        "7500 candy currency",
        "7500.candys", //the item identification
								new PurchaseWithMarket("7500.candys", 4.99)
			);
    public int GetVersion() {
			return 0;
		}
		
	
	public VirtualGood[] GetGoods() {
			return new VirtualGood[] {NoAds, FiveThousandSugar};
		}
		
		public VirtualCurrency[] GetCurrencies() { 
			return new VirtualCurrency[] { };
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
		      return new VirtualCurrencyPack[] { };
		}
		
		public VirtualCategory[] GetCategories() {
		      return new VirtualCategory[] { };
		}
		
	}
	
}
