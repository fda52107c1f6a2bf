// Replacement for the RestSharp library (not obtainable here): a plain response holder filled by
// the DropNet replacement.

using System.Net;

namespace RestSharp
{
	public class RestResponse : IRestResponse
	{
		public byte[] RawBytes { get; set; }

		public string Content { get; set; }

		public HttpStatusCode StatusCode { get; set; }
	}
}
