/*
 * Holds the stock quantity of one item, keyed by an optional ProductId and its name.
 */
namespace Dravelin.Models
{
    using System;
    
    public class StockItem
    {
        public int Id { get; set; }
        public Nullable<int> ProductId { get; set; }
        public string ItemName { get; set; }
        public Nullable<int> StockQty { get; set; }
    }
}
