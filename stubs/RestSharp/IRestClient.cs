// Replacement for the RestSharp library (not obtainable here): the client interface, only
// needed as a parameter type of OAuth2Authenticator.Authenticate.

namespace RestSharp
{
	public interface IRestClient
	{
	}
}
