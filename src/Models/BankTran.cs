/*
 * One bank transaction with balances, deposit, withdrawal, payment, date and description, all
 * nullable, linked to its Bank through BankId.
 */
namespace Dravelin.Models
{
    using System;
    
    public partial class BankTran
    {
        public int Id { get; set; }
        public Nullable<int> BankId { get; set; }
        public Nullable<double> OpeningBalance { get; set; }
        public Nullable<double> Deposit { get; set; }
        public Nullable<double> Withdraw { get; set; }
        public Nullable<double> ClosingBalance { get; set; }
        public Nullable<double> TotalPayment { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public string Description { get; set; }
    
        /// <summary>
        /// Navigation to the Bank that BankId names; virtual lets EF override it for lazy loading.
        /// </summary>
        public virtual Bank Bank { get; set; }
    }
}
