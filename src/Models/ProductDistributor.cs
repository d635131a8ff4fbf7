/*
 * Records quantities and amounts tied to one distributor and one product on a date: load, card and
 * SIM counts, a JazzCash amount, the receivables, total payable, payment received and balance. The
 * class only holds these values and computes none of them, so each figure must be set by the
 * caller.
 */
namespace Dravelin.Models
{
    using System;
    
    public class ProductDistributor
    {
        public int Id { get; set; }
        public Nullable<int> DistributorId { get; set; }
        public Nullable<int> ProductId { get; set; }
        public Nullable<double> MobileLoad { get; set; }
        /// <summary>
        /// The card and SIM fields are whole-number counts stored as int, and the other figures are
        /// double.
        /// </summary>
        public Nullable<int> Card100 { get; set; }
        public Nullable<int> Card600 { get; set; }
        public Nullable<int> Card1000 { get; set; }
        public Nullable<int> Sim140 { get; set; }
        public Nullable<double> JazzCash { get; set; }
        public Nullable<int> BlankSim { get; set; }
        public Nullable<double> LoadReceivable { get; set; }
        public Nullable<double> CardReceivable { get; set; }
        public Nullable<double> SimReceivable { get; set; }
        public Nullable<double> JazzCashReceivable { get; set; }
        public Nullable<double> TotalPayable { get; set; }
        public Nullable<double> PaymentRecieved { get; set; }
        public Nullable<double> Balance { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public string Description { get; set; }
    
        /// <summary>
        /// These are virtual references that sit beside the optional DistributorId and ProductId
        /// values above.
        /// </summary>
        public virtual Distributor Distributor { get; set; }
        public virtual Product Product { get; set; }
    }
}
