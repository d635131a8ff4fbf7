/*
 * Holds a username and a plain-text password, with no validation.
 */
namespace Dravelin.ViewModels
{
    public class UserInfoViewModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
