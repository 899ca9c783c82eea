/*
 * Form model for changing a password. Its data annotations let the form refuse empty fields and a
 * mismatched confirmation before anything is sent.
 */
using System.ComponentModel.DataAnnotations;

namespace AssetManagement.Core.Models.Authentication
{
    public class ChangePasswordModel
    {
        [Required]
        public string CurrentPassword { get; set; }

        [Required]
        public string NewPassword { get; set; }

        [Required]
        [Compare(nameof(NewPassword), ErrorMessage = "The new passwords do not match.")]
        public string ConfirmNewPassword { get; set; }
    }
}
