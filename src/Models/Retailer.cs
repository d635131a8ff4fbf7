/*
 * Holds a retailer's name, phone and shop name, with an optional DistributorId and a virtual
 * Distributor reference.
 */
namespace Dravelin.Models
{
    using System;
    
    public class Retailer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public Nullable<int> DistributorId { get; set; }
        public string ShopName { get; set; }
    
        public virtual Distributor Distributor { get; set; }
    }
}
