/*
 * Keeps a user account whose password is stored as a salted PBKDF2 hash. HashPassword builds the
 * stored text when a password is set. HasPassword splits that text, rehashes the typed password
 * with the same salt and compares the base64 strings.
 */
namespace Dravelin.Models
{
    using System;
    using System.Security.Cryptography;
    
    public partial class UserInfo
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string UserRole { get; set; }
        public string Email { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }

        /// <summary>A password as it is stored: a random salt and its PBKDF2 hash, "salt:hash" in base64.</summary>
        public static string HashPassword(string password)
        {
            if (password == null) return null;
            var salt = new byte[16];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(salt);
            // A fresh 16-byte salt per call means the same password gives a different stored value
            // each time.
            return Convert.ToBase64String(salt) + ":" + Hash(password, salt);
        }

        public bool HasPassword(string password)
        {
            // A null or colon-less Password leaves one part, so the check fails; a salt part that
            // isn't base64 makes FromBase64String throw.
            var parts = (Password ?? string.Empty).Split(':');
            return password != null && parts.Length == 2 && Hash(password, Convert.FromBase64String(parts[0])) == parts[1];
        }

        static string Hash(string password, byte[] salt)
        {
            // Uses 10000 iterations of SHA-256 and yields 32 bytes, which is 44 base64 characters.
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(pbkdf2.GetBytes(32));
        }
    }
}
