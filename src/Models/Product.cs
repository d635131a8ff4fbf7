/*
 * Describes an item with purchase and sale prices, along with two collections of related Purchase
 * and ProductDistributor rows.
 */
namespace Dravelin.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Product
    {
        /// <summary>
        /// Both collections start as empty HashSets, so callers on a new instance can add to them
        /// without a null check.
        /// </summary>
        public Product()
        {
            this.Purchases = new HashSet<Purchase>();
            this.ProductDistributors = new HashSet<ProductDistributor>();
        }
    
        public int Id { get; set; }
        public string ItemName { get; set; }
        public string Description { get; set; }
        public Nullable<double> PurchasePrice { get; set; }
        public Nullable<double> SalePrice { get; set; }
    
        public virtual ICollection<Purchase> Purchases { get; set; }
        public virtual ICollection<ProductDistributor> ProductDistributors { get; set; }
    }
}
