namespace Game
{
    /// <summary>
    /// A row of a shop or bar menu; a price of -1 means it is not bought or not sold
    /// </summary>
    class ShopItem
    {
        public int ItemId;
        public int BuyPrice;
        public int SellPrice;

        public ShopItem(int itemId, int buyPrice, int sellPrice)
        {
            ItemId = itemId;
            BuyPrice = buyPrice;
            SellPrice = sellPrice;
        }
    }
}
