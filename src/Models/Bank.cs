/*
 * Bank account entity holding the name, number and title of the account, plus its transactions.
 */
namespace Dravelin.Models
{
    using System.Collections.Generic;
    
    public partial class Bank
    {
        public Bank()
        {
            // Starts with an empty set so code can add transactions without a null check.
            this.BankTrans = new HashSet<BankTran>();
        }
    
        public int Id { get; set; }
        public string BankName { get; set; }
        public string AccountNo { get; set; }
        public string AccountTitle { get; set; }
    
        public virtual ICollection<BankTran> BankTrans { get; set; }
    }
}
