/*
 * Holds a distributor's mobicash totals (TLoad, TBack, Balance and Payment) on a date, together
 * with the MobiCashRetailersRecord rows grouped under it.
 */
namespace Dravelin.Models
{
    using System;
    using System.Collections.Generic;
    
    public class RetailerMobicash
    {
        /// <summary>
        /// The record collection starts empty, so it is not null on a new instance before anything
        /// is added.
        /// </summary>
        public RetailerMobicash()
        {
            this.MobiCashRetailersRecords = new HashSet<MobiCashRetailersRecord>();
        }
    
        public int Id { get; set; }
        public Nullable<int> DistributorId { get; set; }
        public Nullable<double> TLoad { get; set; }
        public Nullable<double> TBack { get; set; }
        public Nullable<double> Balance { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<double> Payment { get; set; }
    
        public virtual Distributor Distributor { get; set; }
        public virtual ICollection<MobiCashRetailersRecord> MobiCashRetailersRecords { get; set; }
    }
}
