namespace Dravelin.Models
{
    using System;
    
    public partial class UserInfo
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string UserRole { get; set; }
        public string Email { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
    }
}
