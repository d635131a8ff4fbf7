/*
 * A distributor's stored balance. BalanceType names its kind; SalesController writes "Load" and
 * "Mobicash" rows and overwrites PrevBalance on each save.
 */
namespace Dravelin.Models
{
    using System;
    
    public partial class DistributorBalance
    {
        public int Id { get; set; }
        public Nullable<int> Dist_Id { get; set; }
        public Nullable<double> PrevBalance { get; set; }
        public Nullable<System.DateTime> Updated_Date { get; set; }
        public string BalanceType { get; set; }
    
        public virtual Distributor Distributor { get; set; }
    }
}
