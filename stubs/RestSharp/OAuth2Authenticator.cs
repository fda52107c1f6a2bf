// Replacement for the RestSharp library (not obtainable here): the abstract OAuth2 authenticator
// that src/DropNet/Authenticators/OAuth2Authenticator.cs derives from.

namespace RestSharp
{
	public abstract class OAuth2Authenticator
	{
		protected OAuth2Authenticator(string accessToken)
		{
			AccessToken = accessToken;
		}

		public string AccessToken { get; private set; }

		public abstract void Authenticate(IRestClient client, IRestRequest request);
	}
}
