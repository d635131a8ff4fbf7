/*
 * Plain data record for one balance entry, with a type string, optional load and payment amounts,
 * an optional date and a description.
 */
namespace Dravelin.Models
{
    using System;

    public class Balance
    {
        public int Id { get; set; }

        public string BalanceType { get; set; }

        public Nullable<double> LoadAmount { get; set; }

        public Nullable<double> Payment { get; set; }

        public Nullable<System.DateTime> Date { get; set; }

        public string Description { get; set; }
    }
}
