/*
 * One sale line with item name, quantity, load amount, payment, balance, and opening and closing
 * balances.
 */
namespace Dravelin.Models
{
    using System;
    
    public class Sale
    {
        public int Id { get; set; }
        public string ItemName { get; set; }
        public string Descriptions { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<double> Qty { get; set; }
        public Nullable<double> LoadAmount { get; set; }
        public Nullable<double> Payment { get; set; }
        public Nullable<double> Balance { get; set; }
        /// <summary>
        /// The opening and closing balances are stored as given, and nothing here derives one from
        /// the other.
        /// </summary>
        public Nullable<double> OpeningBalance { get; set; }
        public Nullable<double> ClosingBalance { get; set; }
    }
}
