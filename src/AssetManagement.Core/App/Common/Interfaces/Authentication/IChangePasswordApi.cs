/*
 * Contract for sending a password change and getting back a ValidationResultModel that carries the
 * outcome and any failure reasons.
 */
using AssetManagement.Core.Common.Models;
using AssetManagement.Core.Models.Authentication;

namespace AssetManagement.Core.App.Common.Interfaces.Authentication
{
    public interface IChangePasswordApi
    {
        Task<ValidationResultModel> ChangePasswordAdvisor(ChangePasswordModel model);
    }
}
