// Stand-in for the product's sign-in service: no password, no tokens. Signing in keeps the given
// name in the browser's local storage, so a reload stays signed in; signing out removes it.
using System.Security.Claims;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;

namespace SignIn
{
    public class SignInStateProvider : AuthenticationStateProvider
    {
        private const string StorageKey = "signed-in-name";
        private readonly ILocalStorageService _localStorage;

        public SignInStateProvider(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var name = await _localStorage.GetItemAsync<string>(StorageKey);
            var identity = string.IsNullOrEmpty(name)
                ? new ClaimsIdentity()
                : new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, name) }, "SignInStandIn");
            return new AuthenticationState(new ClaimsPrincipal(identity));
        }

        public async Task SignIn(string name)
        {
            await _localStorage.SetItemAsync(StorageKey, name);
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        public async Task SignOut()
        {
            await _localStorage.RemoveItemAsync(StorageKey);
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }
    }
}
