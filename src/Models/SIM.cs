/*
 * A flat SIM entry with name, type, purchase and sale prices, an optional quantity, a date and a
 * description.
 */
namespace Dravelin.Models
{
    using System;
    
    public class SIM
    {
        public int Id { get; set; }
        public string SimName { get; set; }
        public string SimType { get; set; }
        public Nullable<double> PurchasePrice { get; set; }
        public Nullable<double> SalePrice { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<int> Qty { get; set; }
        public string Description { get; set; }
    }
}
