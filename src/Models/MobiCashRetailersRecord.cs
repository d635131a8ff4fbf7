/*
 * Holds one row of load sent and load returned for a named phone contact, with a date and an
 * optional Rec_Id.
 */
namespace Dravelin.Models
{
    using System;
    
    public class MobiCashRetailersRecord
    {
        public int Id { get; set; }
        public Nullable<int> Rec_Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public Nullable<double> LoadSent { get; set; }
        public Nullable<double> LoadBack { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
    
        /// <summary>
        /// This is virtual, and RetailerMobicash keeps the matching collection of these rows.
        /// </summary>
        public virtual RetailerMobicash RetailerMobicash { get; set; }
    }
}
