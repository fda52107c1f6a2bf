// Replacement for the FluentHttp library (not obtainable here): the answer to a request, with
// the System.Net response and the stream the body was saved in, if any.

using System.IO;
using System.Net;

namespace FluentHttp
{
	public class FluentHttpResponse
	{
		public FluentHttpResponse(HttpWebResponse httpWebResponse)
		{
			HttpWebResponse = httpWebResponse;
		}

		public HttpWebResponse HttpWebResponse { get; private set; }

		/// <summary>
		/// The stream given to SaveResponseIn, holding the body; null for an error status or
		/// when no stream was given.
		/// </summary>
		public Stream SaveStream { get; internal set; }
	}
}
