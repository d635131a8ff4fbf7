/*
 * One purchase of a product, with item name, quantity, prices, payment and balance.
 */
namespace Dravelin.Models
{
    using System;
    
    public class Purchase
    {
        public int Id { get; set; }
        public Nullable<int> ProductId { get; set; }
        public string ItemName { get; set; }
        public Nullable<double> Qty { get; set; }
        public Nullable<double> PurchasePrice { get; set; }
        /// <summary>
        /// Unlike PurchasePrice, this is an int, so it cannot hold fractional values.
        /// </summary>
        public Nullable<int> SalePrice { get; set; }
        public Nullable<double> Payment { get; set; }
        public Nullable<double> Balance { get; set; }
        /// <summary>
        /// This is not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime Date { get; set; }
    
        public virtual Product Product { get; set; }
    }
}
