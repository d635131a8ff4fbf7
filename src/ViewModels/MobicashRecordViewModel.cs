/*
 * Carries fields from both RetailerMobicash (TLoad, TBack, Balance, Payment) and
 * MobiCashRetailersRecord (Rec_Id, Name, Phone, LoadSent, LoadBack) in one flat object, plus a
 * BalanceType string.
 */
namespace Dravelin.ViewModels
{
    using System;

    public class MobicashRecordViewModel
    {
        public int Id { get; set; }
        /// <summary>
        /// This is a plain int, unlike the nullable DistributorId on the models, so it cannot hold
        /// null.
        /// </summary>
        public int DistributorId { get; set; }
        public double? TLoad { get; set; }
        public double? TBack { get; set; }
        public double? Balance { get; set; }
        public double? Payment { get; set; }
        public string BalanceType { get; set; }
        public int? Rec_Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public double? LoadSent { get; set; }
        public double? LoadBack { get; set; }
        public DateTime? Date { get; set; }
    }
}
