/*
 * Distributor entity with identity and contact fields and four child collections: product sales,
 * balance rows, retailers and Mobicash summaries.
 */
namespace Dravelin.Models
{
    using System.Collections.Generic;
    
    public partial class Distributor
    {
        /// <summary>
        /// Each collection starts empty, so related rows can be added to a new distributor without
        /// a null check.
        /// </summary>
        public Distributor()
        {
            this.ProductDistributors = new HashSet<ProductDistributor>();
            this.DistributorBalances = new HashSet<DistributorBalance>();
            this.Retailers = new HashSet<Retailer>();
            this.RetailerMobicashes = new HashSet<RetailerMobicash>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string CNIC { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string ChecqueNo { get; set; }
    
        public virtual ICollection<ProductDistributor> ProductDistributors { get; set; }
        /// <summary>
        /// SalesController reads and writes rows of type "Load" and "Mobicash" in the table behind
        /// this collection.
        /// </summary>
        public virtual ICollection<DistributorBalance> DistributorBalances { get; set; }
        public virtual ICollection<Retailer> Retailers { get; set; }
        public virtual ICollection<RetailerMobicash> RetailerMobicashes { get; set; }
    }
}
