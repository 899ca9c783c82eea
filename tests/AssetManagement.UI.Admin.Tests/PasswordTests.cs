/*
 * bUnit tests of the change-password and forgotten-password pages. They check that form validation
 * stops bad input before any request and that a server refusal shows its reason. Successful
 * changes are confirmed by asking the server directly whether the new password is now current.
 */
using System.Net.Http.Json;
using AssetManagement.Core.Common.Models;
using AssetManagement.Core.Models.Authentication;

namespace AssetManagement.UI.Admin.Tests
{
    public class PasswordTests : AdminTestContext
    {
        /// <summary>
        /// Asks the server whether a password is current by changing it to itself. The request is
        /// valid only when CurrentPassword matches, and a valid request leaves the password
        /// unchanged.
        /// </summary>
        private async Task<bool> PasswordIs(string password)
        {
            var model = new ChangePasswordModel { CurrentPassword = password, NewPassword = password, ConfirmNewPassword = password };
            var response = await Server.CreateClient().PostAsJsonAsync("/api/v2/change-password-advisor", model);
            return (await response.Content.ReadFromJsonAsync<ValidationResultModel>()).IsValid;
        }

        /// <summary>
        /// Fills the three password inputs in page order: current, new, then confirmation.
        /// </summary>
        private static void Fill(IRenderedComponent<App> app, string current, string newPassword, string confirmation)
        {
            var inputs = new[] { current, newPassword, confirmation };
            for (var i = 0; i < inputs.Length; i++)
            {
                // index is a fresh variable on each pass, so the lambda captures that pass's value
                // rather than the shared loop counter.
                var index = i;
                Act(app, () => app.FindAll("input[type=password]")[index].Change(inputs[index]));
            }
        }

        [Fact]
        public void EmptyFieldsShowTheValidationMessagesAndSendNothing()
        {
            var app = OpenSignedIn("/changepassword");

            Click(app, "Set New Password");

            // Each of the three Required fields gives one message, and no server alert appears
            // because the form never submitted.
            Assert.Equal(3, app.FindAll(".validation-message").Count);
            Assert.Contains("The ConfirmNewPassword field is required.", app.Markup);
            Assert.Empty(app.FindAll(".alert-danger"));
        }

        [Fact]
        public async Task AWrongCurrentPasswordShowsTheReasonAndTheRightOneChangesIt()
        {
            var app = OpenSignedIn("/changepassword");
            app.WaitForElement("input[type=password]");

            // The server refuses a wrong current password, and its reason appears in the danger
            // alert.
            Fill(app, "wrong", "New-Pass-2", "New-Pass-2");
            Click(app, "Set New Password");
            app.WaitForAssertion(() => Assert.Contains("The current password is not correct.", app.Find(".alert-danger").TextContent));

            // With the right current password the change succeeds and the page navigates to the
            // root.
            Fill(app, "Admin-Pass-1", "New-Pass-2", "New-Pass-2");
            Click(app, "Set New Password");
            app.WaitForAssertion(() => Assert.Equal("http://localhost/", Navigation.Uri));
            Assert.True(await PasswordIs("New-Pass-2"));
        }

        [Fact]
        public void AConfirmationThatDiffersIsRefusedBeforeSending()
        {
            var app = OpenSignedIn("/changepassword");
            app.WaitForElement("input[type=password]");

            Fill(app, "Admin-Pass-1", "New-Pass-2", "Other-Pass");
            Click(app, "Set New Password");

            // Compare on ConfirmNewPassword refuses the mismatch inside the form, before anything
            // is sent, and shows its own error message.
            Assert.Contains("The new passwords do not match.", app.Find(".validation-message").TextContent);
        }

        [Fact]
        public async Task TheTokenFromTheLinkResetsThePasswordAndAWrongOneShowsTheServersReason()
        {
            // The token arrives URL-encoded in the link, and the server decodes it before
            // comparing, turning sequences such as %2B and %2F into their characters.
            var app = Open("/forgotpassword/reset?token=Xy7%2BQa9%2Fwrong");
            app.WaitForElement("input[name=email]");
            Act(app, () => app.Find("input[name=email]").Change("alex.morgan@assetmanagement.example"));
            Act(app, () => app.Find("input[name=password]").Change("Reset-Pass-3"));

            Click(app, "Set new password");
            // Any mismatch of email or token gives the server's single failure reason.
            app.WaitForAssertion(() => Assert.Equal("The reset link is not valid for this email.", app.Find(".alert-danger").TextContent));

            // Navigates to the link with the right token and renders App again so the page reads
            // the new address.
            Navigation.NavigateTo("/forgotpassword/reset?token=Xy7%2BQa9%2FLm2Rk");
            app = Render<App>();
            app.WaitForElement("input[name=email]");
            // Email matching ignores case, so the upper-case address is accepted.
            Act(app, () => app.Find("input[name=email]").Change("ALEX.MORGAN@assetmanagement.example"));
            Act(app, () => app.Find("input[name=password]").Change("Reset-Pass-3"));

            Click(app, "Set new password");
            // A successful reset sends the user to the login page. The server also clears the
            // token, so the same link is refused afterwards.
            app.WaitForAssertion(() => Assert.Equal("http://localhost/login", Navigation.Uri));
            Assert.True(await PasswordIs("Reset-Pass-3"));
        }
    }
}
