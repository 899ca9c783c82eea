namespace AssetManagement.Core.Models.SigningKeys
{
    public class SigningKeyModel
    {
        public string Name { get; set; }

        /// <summary>
        /// The base32 secret that an authenticator app is set up with.
        /// </summary>
        public string AuthenticatorSecret { get; set; }
    }
}
