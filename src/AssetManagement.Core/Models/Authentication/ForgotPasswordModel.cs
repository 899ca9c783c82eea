/*
 * Reset request holding the account email, the new password and the token from the reset link.
 */
namespace AssetManagement.Core.Models.Authentication
{
    public class ForgotPasswordModel
    {
        public string UserEmail { get; set; }
        public string NewPassword { get; set; }
        public string PasswordResetToken { get; set; }
    }
}
