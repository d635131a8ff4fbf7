/*
 * A flat mobile load entry with load amount, profit percent and amount, retailer profit, transfer,
 * payment, date and description. Every numeric field is a nullable double, so none is required.
 */
namespace Dravelin.Models
{
    using System;
    
    public class MobileLoad
    {
        public int Id { get; set; }
        public Nullable<double> CompanyRetailerProfit { get; set; }
        public Nullable<double> LoadAmount { get; set; }
        public Nullable<double> CompanyProfitPercent { get; set; }
        public Nullable<double> TransferToDO { get; set; }
        public Nullable<double> CompanyProfitAmount { get; set; }
        public Nullable<double> Payment { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public string Description { get; set; }
    }
}
