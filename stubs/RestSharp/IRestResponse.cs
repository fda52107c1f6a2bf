// Replacement for the RestSharp library (not obtainable here): the response interface with the
// members the app reads (body bytes, body text, status).

using System.Net;

namespace RestSharp
{
	public interface IRestResponse
	{
		byte[] RawBytes { get; set; }

		string Content { get; set; }

		HttpStatusCode StatusCode { get; set; }
	}
}
