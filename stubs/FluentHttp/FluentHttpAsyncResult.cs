// Replacement for the FluentHttp library (not obtainable here): what ExecuteAsync hands its
// callback once the request has finished.

namespace FluentHttp
{
	public class FluentHttpAsyncResult
	{
		public FluentHttpAsyncResult(FluentHttpResponse response)
		{
			Response = response;
		}

		/// <summary>
		/// Null when no response arrived at all (connection failed, request aborted).
		/// </summary>
		public FluentHttpResponse Response { get; private set; }
	}
}
