// Replacement for the RestSharp library (not obtainable here): the request interface with the
// one member the app's authenticator calls.

namespace RestSharp
{
	public interface IRestRequest
	{
		IRestRequest AddHeader(string name, string value);
	}
}
