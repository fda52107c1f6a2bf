/*
 * Attaches the access token to outgoing RestSharp requests as a Bearer Authorization header.
 */
using RestSharp;

namespace DropNet.Authenticators
{
    public class OAuth2Authenticator : global::RestSharp.OAuth2Authenticator
    {
        public OAuth2Authenticator(string accessToken) : base(accessToken) { }

        public override void Authenticate(IRestClient client, IRestRequest request)
        {
            // A null, empty or whitespace-only token adds no header at all.
            if (!string.IsNullOrWhiteSpace(AccessToken))
                request.AddHeader("Authorization", string.Format("Bearer {0}", AccessToken));
        }
    }
}
