/*
 * Card item with name, type, purchase and sale price, date and quantity; every field except Id may
 * be null.
 */
namespace Dravelin.Models
{
    using System;
    
    public partial class Card
    {
        public int Id { get; set; }
        public string CardName { get; set; }
        public string CardType { get; set; }
        public Nullable<double> PurchasePrice { get; set; }
        public Nullable<double> SalePrice { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<int> Qty { get; set; }
    }
}
