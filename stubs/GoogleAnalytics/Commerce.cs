// Stand-in for the analytics Java library's Transaction and Item with their builders (com/google/android/apps/analytics/Transaction, Item).
using System;
using Android.Runtime;

namespace GoogleAnalytics
{
    [JavaClassStandIn("com/google/android/apps/analytics/Transaction")]
    public class Transaction
    {
        Transaction(Builder b)
        {
            OrderId = b.orderId;
            TotalCost = b.totalCost;
            StoreName = b.storeName;
            TotalTax = b.totalTax;
            ShippingCost = b.shippingCost;
        }

        public string OrderId { get; }
        public double TotalCost { get; }
        public string StoreName { get; }
        public double TotalTax { get; }
        public double ShippingCost { get; }

        [JavaClassStandIn("com/google/android/apps/analytics/Transaction$Builder")]
        public class Builder
        {
            internal readonly string orderId;
            internal readonly double totalCost;
            internal string storeName;
            internal double totalTax;
            internal double shippingCost;

            public Builder(string orderId, double totalCost)
            {
                if (string.IsNullOrEmpty(orderId))
                    throw new ArgumentException("orderId must not be empty");
                this.orderId = orderId;
                this.totalCost = totalCost;
            }

            public Builder SetStoreName(string storeName) { this.storeName = storeName; return this; }

            public Builder SetTotalTax(double totalTax) { this.totalTax = totalTax; return this; }

            public Builder SetShippingCost(double shippingCost) { this.shippingCost = shippingCost; return this; }

            public Transaction Build() => new Transaction(this);
        }
    }

    [JavaClassStandIn("com/google/android/apps/analytics/Item")]
    public class Item
    {
        Item(Builder b)
        {
            OrderId = b.orderId;
            ItemSku = b.itemSku;
            ItemPrice = b.itemPrice;
            ItemCount = b.itemCount;
            ItemName = b.itemName;
            ItemCategory = b.itemCategory;
        }

        public string OrderId { get; }
        public string ItemSku { get; }
        public double ItemPrice { get; }
        public long ItemCount { get; }
        public string ItemName { get; }
        public string ItemCategory { get; }

        [JavaClassStandIn("com/google/android/apps/analytics/Item$Builder")]
        public class Builder
        {
            internal readonly string orderId;
            internal readonly string itemSku;
            internal readonly double itemPrice;
            internal readonly long itemCount;
            internal string itemName;
            internal string itemCategory;

            public Builder(string orderId, string itemSku, double itemPrice, long itemCount)
            {
                if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(itemSku))
                    throw new ArgumentException("orderId and itemSku must not be empty");
                this.orderId = orderId;
                this.itemSku = itemSku;
                this.itemPrice = itemPrice;
                this.itemCount = itemCount;
            }

            public Builder SetItemName(string itemName) { this.itemName = itemName; return this; }

            public Builder SetItemCategory(string itemCategory) { this.itemCategory = itemCategory; return this; }

            public Item Build() => new Item(this);
        }
    }
}
