using Soomla.Store;

namespace Assets.Scripts.Models
{
    public class OceanIsHomeAssets : IStoreAssets
    {
        /** Static Final Members **/

        public const string BUY_500_DOLLARS_ID = "buy_0";
        public const string BUY_1500_DOLLARS_ID = "buy_1";
        public const string BUY_3000_DOLLARS_ID = "buy_2";
        public const string BUY_7000_DOLLARS_ID = "buy_3";
        public const string BUY_12000_DOLLARS_ID = "buy_4";
        public const string BUY_18000_DOLLARS_ID = "buy_5";
        public const string BUY_100000_DOLLARS_ID = "buy_6";
        public const string BUY_INNOS_ID = "sacrifice_innos";
        public const string BUY_STARTER_PACK_ID = "starter_pack";
        public const string BUY_STARTER_PACK_OLD_ID = "starter_pack_old";

        public const string HELP_US_0 = "help_0";
        public const string HELP_US_1 = "help_1";

        public static VirtualGood BUY_500_SUVG = new SingleUseVG(
        "+300",                                                // name
        "+300 dollars",                                               // description
        BUY_500_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_500_DOLLARS_ID, 0.59));  // the way this virtual good is purchased

        public static VirtualGood BUY_1500_SUVG = new SingleUseVG(
        "+1000",                                                // name
        "+1000 dollars",                                               // description
        BUY_1500_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_1500_DOLLARS_ID, 0.99));  // the way this virtual good is purchased

        public static VirtualGood BUY_3000_SUVG = new SingleUseVG(
        "+2000",                                                // name
        "+2000 dollars",                                               // description
        BUY_3000_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_3000_DOLLARS_ID, 1.5));  // the way this virtual good is purchased

        public static VirtualGood BUY_7000_SUVG = new SingleUseVG(
        "+5000",                                                // name
        "+5000 \n dollars",                                               // description
        BUY_7000_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_7000_DOLLARS_ID, 3));  // the way this virtual good is purchased

        public static VirtualGood BUY_12000_SUVG = new SingleUseVG(
        "+12000",                                                // name
        "+12000 dollars",                                               // description
        BUY_12000_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_12000_DOLLARS_ID, 4.5));  // the way this virtual good is purchased

        public static VirtualGood BUY_18000_SUVG = new SingleUseVG(
        "+16000",                                                // name
        "+16000 dollars",                                               // description
        BUY_18000_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_18000_DOLLARS_ID, 6));  // the way this virtual good is purchased

        public static VirtualGood BUY_100000_SUVG = new SingleUseVG(
        "+100000",                                                // name
        "+100000 dollars",                                               // description
        BUY_100000_DOLLARS_ID,                                // item id
        new PurchaseWithMarket(BUY_100000_DOLLARS_ID, 30));  // the way this virtual good is purchased

        public static VirtualGood BUY_INNOS_SUVG = new SingleUseVG(
        "Sacrifice to Innos",                                                // name
        "Sacrifice to Innos",                                               // description
        BUY_INNOS_ID,                                // item id
        new PurchaseWithMarket(BUY_INNOS_ID, 1.00));  // the way this virtual good is purchased

        public static VirtualGood BUY_STARTER_PACK_SUVG = new SingleUseVG(
        "Starter pack",                                                // name
        "Starter pack",                                               // description
        BUY_STARTER_PACK_ID,                                // item id
        new PurchaseWithMarket(BUY_STARTER_PACK_ID, 3));  // the way this virtual good is purchased

        public static VirtualGood BUY_STARTER_PACK_OLD_SUVG = new SingleUseVG(
        "Starter pack old",                                                // name
        "Starter pack old",                                               // description
        BUY_STARTER_PACK_OLD_ID,                                // item id
        new PurchaseWithMarket(BUY_STARTER_PACK_OLD_ID, 20));  // the way this virtual good is purchased

        public static VirtualGood HELP_US_0_SUVG = new SingleUseVG(
        "Help Us",                                                // name
        "Help Us",                                               // description
        HELP_US_0,                                // item id
        new PurchaseWithMarket(HELP_US_0, 0.59));  // the way this virtual good is purchased

        public static VirtualGood HELP_US_1_SUVG = new SingleUseVG(
        "Help Us",                                                // name
        "Help Us",                                               // description
        HELP_US_1,                                // item id
        new PurchaseWithMarket(HELP_US_1, 3.59));  // the way this virtual good is purchased

        /** IStoreAssets Methods **/

        public int GetVersion()
        {
            return 32;
	    }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { };
	    }

        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { 
                BUY_500_SUVG,
                BUY_1500_SUVG,
                BUY_3000_SUVG,
                BUY_7000_SUVG,
                BUY_12000_SUVG,
                BUY_18000_SUVG,
                BUY_100000_SUVG,
                BUY_INNOS_SUVG,
                BUY_STARTER_PACK_SUVG,
                BUY_STARTER_PACK_OLD_SUVG,
                HELP_US_0_SUVG,
                HELP_US_1_SUVG
            };
	    }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] {  };
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { };
	    }
    }
}
