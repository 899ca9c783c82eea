/*
 * Renders the page that completes a forgotten-password reset. On initialization it reads the reset
 * token from the current URL's query string into a ForgotPasswordModel, and the email and
 * new-password inputs bind into that same model through onchange binders. When the ButtonSpinner
 * child invokes HandleResetPassword, the whole model goes to IForgotPasswordApi. Success navigates
 * to the login page, while failure stores the joined failure reasons in Error and sets ShowErrors,
 * so the next render adds an alert above the form. OnInitialized runs before the first render, so
 * the token is in the model before any submit can happen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using AssetManagement.Core.App.Common.Interfaces.Authentication;
using AssetManagement.Core.Models.Authentication;
using AssetManagement.UI.Admin.Shared;
using AssetManagement.UI.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

namespace AssetManagement.UI.Admin.Pages
{
    /// <summary>
    /// In ASP.NET Core, AllowAnonymous overrides Authorize, so this page opens without signing in
    /// and uses AnonymousLayout rather than the secured layout.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(AnonymousLayout))]
    [Route("/forgotpassword/reset")]
    public class ResetForgotPassword : ComponentBase
    {
        [Inject]
        private IForgotPasswordApi ForgotPasswordApi { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private EditContext EC { get; set; }
        /// <summary>
        /// Alert text, rewritten on each failed attempt and shown only while ShowErrors is true.
        /// </summary>
        private string Error = "";

        /// <summary>
        /// The bound inputs, the token read in OnInitialized and the API call all use this one
        /// instance, so the typed values and the token are sent together.
        /// </summary>
        private ForgotPasswordModel ForgotPasswordModel = new ForgotPasswordModel();

        /// <summary>
        /// Starts false, so no alert appears until a reset attempt fails.
        /// </summary>
        private bool ShowErrors;

        /// <summary>
        /// Sequence numbers are fixed per call site, not per emitted frame, so Blazor's diff still
        /// matches frames between renders when the alert branch is skipped and numbers 2 to 6 are
        /// absent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageContentContainer>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(childBuilder =>
            {
                if (ShowErrors)
                {
                    childBuilder.OpenElement(2, "div");
                    childBuilder.AddAttribute(3, "class", "alert alert-danger");
                    childBuilder.AddAttribute(4, "role", "alert");
                    childBuilder.OpenElement(5, "p");
                    childBuilder.AddContent(6, Error);
                    childBuilder.CloseElement();
                    childBuilder.CloseElement();
                }

                childBuilder.OpenElement(7, "div");
                childBuilder.AddAttribute(8, "class", "dialog-galmeno");
                childBuilder.AddAttribute(9, "data-align", "center");
                childBuilder.OpenElement(10, "div");
                childBuilder.AddAttribute(11, "class", "dialog-row-galmeno dialog-row-body-galmeno");
                childBuilder.AddMarkupContent(12, "<h2 class=\"text-h5-galmeno\">Reset Password</h2>\r\n      ");

                childBuilder.OpenElement(13, "form");
                // The two-argument AddAttribute overload emits an attribute with no value; the
                // data-assist markers below use it too.
                childBuilder.AddAttribute(14, "action");
                childBuilder.AddAttribute(15, "autocomplete", "on");
                childBuilder.AddAttribute(16, "method", "post");
                childBuilder.AddAttribute(17, "role", "form");
                childBuilder.AddAttribute(18, "class", "form-galmeno color-scheme-primary");

                childBuilder.OpenElement(19, "label");
                childBuilder.AddAttribute(20, "data-assist");
                childBuilder.AddAttribute(21, "data-assist-message");
                childBuilder.AddAttribute(22, "data-required", "true");
                childBuilder.AddAttribute(23, "data-error", "false");
                childBuilder.AddMarkupContent(24, " Email \r\n             ");
                childBuilder.OpenElement(25, "input");
                childBuilder.AddAttribute(26, "name", "email");
                childBuilder.AddAttribute(27, "autocomplete", "email");
                childBuilder.AddAttribute(28, "placeholder", "");
                childBuilder.AddAttribute(29, "type", "email");
                // FormatValue writes the model's string into the value attribute, and the binder
                // writes edited text back into UserEmail when the browser raises onchange, which
                // happens when the field loses focus, not on every keystroke.
                childBuilder.AddAttribute(30, "value", BindConverter.FormatValue(ForgotPasswordModel.UserEmail));
                childBuilder.AddAttribute(31, "onchange", EventCallback.Factory.CreateBinder(this, value => ForgotPasswordModel.UserEmail = value, ForgotPasswordModel.UserEmail));
                // Tells the renderer that the onchange binder updates the value attribute, so the
                // value the browser holds and the rendered value stay in step after an edit.
                childBuilder.SetUpdatesAttributeName("value");
                childBuilder.CloseElement();
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(32, " \r\n         ");

                childBuilder.OpenElement(33, "label");
                childBuilder.AddAttribute(34, "data-assist");
                childBuilder.AddAttribute(35, "data-assist-message");
                childBuilder.AddAttribute(36, "data-required", "true");
                childBuilder.AddAttribute(37, "data-error", "false");
                childBuilder.AddMarkupContent(38, "\r\n            New Password ");
                childBuilder.OpenElement(39, "input");
                // This data-password-input-ref value pairs the input with the show/hide button
                // below, which carries the same value.
                childBuilder.AddAttribute(40, "data-password-input-ref", "password-ref-uid");
                childBuilder.AddAttribute(41, "name", "password");
                childBuilder.AddAttribute(42, "type", "password");
                childBuilder.AddAttribute(43, "value", BindConverter.FormatValue(ForgotPasswordModel.NewPassword));
                childBuilder.AddAttribute(44, "onchange", EventCallback.Factory.CreateBinder(this, value => ForgotPasswordModel.NewPassword = value, ForgotPasswordModel.NewPassword));
                childBuilder.SetUpdatesAttributeName("value");
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(45, " \r\n            ");
                // The button is type="button", so clicking it never submits the form; this
                // component attaches no handler to it, and its two SVG paths carry the is-hidden
                // and is-visible classes.
                childBuilder.AddMarkupContent(46, "<button type=\"button\" class=\"button-unstyled-galmeno button-toggle-password-visibility button-small-galmeno\" data-type=\"password-toggle\" data-password-is-visible=\"false\" data-password-input-ref=\"password-ref-uid\">\r\n               Show/Hide password \r\n               <svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 44 40\"><path class=\"is-hidden\" d=\"M29.5 22.3l-2.2-2.2c.9-2.4.4-4.3-1.4-5.9-1.8-1.6-3.7-2-5.8-1.2l-2.2-2.2c.6-.4 1.2-.6 1.9-.8s1.4-.2 2.1-.2c2.4 0 4.4.8 6 2.5 1.7 1.6 2.5 3.7 2.5 6s0 1.5-.3 2.2c-.2.7-.4 1.3-.8 1.9zm6.5 6.4l-2-2c1.6-1.2 3.1-2.5 4.3-4s2.1-3 2.7-4.5c-1.7-3.7-4.2-6.6-7.5-8.8-3.3-2.1-6.9-3.2-10.8-3.2s-2.8.1-4.3.4c-1.5.3-2.6.6-3.5.9l-2.3-2.3c1.2-.5 2.7-1 4.5-1.4 1.8-.4 3.6-.6 5.3-.6 4.8 0 9.1 1.4 13.1 4.1 3.9 2.7 6.8 6.4 8.7 10.9-.9 2.1-2 4.1-3.3 5.8-1.4 1.8-3 3.3-4.8 4.6zM38.9 40l-8.4-8.2c-1.2.5-2.5.8-4 1.1-1.5.2-3 .4-4.5.4-4.9 0-9.3-1.4-13.2-4.1-4-2.7-6.9-6.4-8.8-10.9.7-1.7 1.6-3.4 2.8-5.1C4 11.6 5.4 10 7.1 8.5L.8 2.1 2.9 0l37.9 37.8-2 2.2zM9.1 10.5c-1.2.9-2.4 2.1-3.6 3.5-1.2 1.5-2 2.8-2.5 4.1 1.7 3.7 4.3 6.6 7.7 8.8s7.3 3.2 11.6 3.2 2.2 0 3.2-.2c1.1-.1 1.9-.3 2.4-.6l-3.2-3.2c-.4.2-.8.3-1.4.4s-1 .1-1.5.1c-2.3 0-4.3-.8-6-2.4-1.7-1.6-2.5-3.6-2.5-6s0-1 .1-1.5.2-.9.4-1.3l-4.9-4.8zm15.2 7.1zm-5.8 2.9z\"></path>\r\n                  <path class=\"is-visible\" d=\"M22 26.7c2.4 0 4.4-.8 6-2.5 1.7-1.6 2.5-3.7 2.5-6s-.8-4.4-2.5-6c-1.6-1.7-3.7-2.5-6-2.5s-4.4.8-6 2.5c-1.7 1.6-2.5 3.7-2.5 6s.8 4.4 2.5 6c1.6 1.7 3.7 2.5 6 2.5zm0-2.9c-1.6 0-2.9-.5-4-1.6s-1.6-2.4-1.6-4 .5-2.9 1.6-4 2.4-1.6 4-1.6 2.9.5 4 1.6 1.6 2.4 1.6 4-.5 2.9-1.6 4-2.4 1.6-4 1.6zm0 9.4c-4.9 0-9.3-1.4-13.2-4.2-3.9-2.8-6.9-6.4-8.8-10.8 1.9-4.4 4.9-8 8.8-10.8 3.9-2.8 8.3-4.1 13.2-4.1s9.3 1.4 13.2 4.1c3.9 2.8 6.9 6.4 8.8 10.9-1.9 4.5-4.9 8.1-8.8 10.8-3.9 2.8-8.3 4.2-13.2 4.2zm0-15zm0 12c4 0 7.7-1.1 11.1-3.3 3.4-2.2 6-5.1 7.7-8.7-1.8-3.6-4.3-6.5-7.7-8.7C29.7 7.3 26 6.2 22 6.2s-7.7 1.1-11.1 3.3c-3.4 2.2-6 5.1-7.8 8.7 1.8 3.6 4.4 6.5 7.8 8.7 3.4 2.2 7.1 3.3 11.1 3.3z\"></path></svg></button>");
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(47, " \r\n         ");

                childBuilder.OpenElement(48, "div");
                childBuilder.AddAttribute(49, "class", "form-submit-galmeno");
                childBuilder.OpenElement(50, "div");
                childBuilder.AddAttribute(51, "class", "form-submit-action-galmeno");
                childBuilder.OpenComponent<ButtonSpinner>(52);
                // ButtonSpinner calls back into HandleResetPassword, and the task it returns drives
                // the processing text.
                childBuilder.AddAttribute(53, "ParentMethod", EventCallback.Factory.Create(this, HandleResetPassword));
                childBuilder.AddAttribute(54, "Text", "Set new password");
                childBuilder.AddAttribute(55, "ProcessingText", "Changing Password");
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(56, "\r\n            <div class=\"form-submit-message-galmeno\"></div>");
                childBuilder.CloseElement();
                childBuilder.CloseElement();
                // The rule is emitted before the form closes, so it sits inside the form element.
                childBuilder.AddMarkupContent(57, "\r\n      <hr class=\"hr-galmeno hr-small-galmeno hr-dark-galmeno\">");
                childBuilder.CloseElement();

                childBuilder.CloseElement();
                childBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            EC = new EditContext(ForgotPasswordModel);
            Uri uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
            // ParseQuery returns decoded values keyed by parameter name; for example, ?token=a%2Bb
            // yields "a+b".
            Dictionary<string, StringValues> queryParams = QueryHelpers.ParseQuery(uri.Query);

            if (queryParams.TryGetValue("token", out StringValues token))
            {
                // UrlEncode re-encodes the decoded token, so the model holds the encoded form:
                // "a+b" becomes "a%2bb" because HttpUtility uses lowercase hex. A repeated token
                // parameter reaches here comma-joined, and with no token the property keeps
                // whatever value the model starts with.
                ForgotPasswordModel.PasswordResetToken = HttpUtility.UrlEncode(token);
            }

            base.OnInitialized();
        }

        /// <summary>
        /// Sends the whole model, including the token from OnInitialized and whatever the two
        /// binders last wrote, then either leaves the page or arms the alert for the next render.
        /// </summary>
        private async Task HandleResetPassword()
        {
            // The callback was created with this component as its receiver, so Blazor re-renders
            // it once the API call yields, hiding any earlier alert while the request runs.
            ShowErrors = false;
            var result = await ForgotPasswordApi.ResetForgotPassword(ForgotPasswordModel);

            if (result.IsValid)
            {
                // forceLoad false keeps navigation client-side, and replace false adds a history
                // entry rather than overwriting the current one.
                NavigationManager.NavigateTo("/login", false, false);
            }
            else
            {
                // The message shown to the user is the server's reasons for the failure.
                Error = string.Join(" ", result.FailedReasons);
                // Reasons are joined with single spaces: ["Token expired", "Weak password"]
                // becomes "Token expired Weak password", and an empty list gives an alert with an
                // empty paragraph.
                ShowErrors = true;
            }
        }
    }
}
