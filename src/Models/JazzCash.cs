/*
 * A plain record of one entry: an Id, an optional load amount, a date and a free-text description.
 */
namespace Dravelin.Models
{
    using System;
    
    public class JazzCash
    {
        public int Id { get; set; }
        public Nullable<double> LoadAmount { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public string Description { get; set; }
    }
}
