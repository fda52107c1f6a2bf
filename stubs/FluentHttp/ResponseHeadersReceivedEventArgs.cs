// Replacement for the FluentHttp library (not obtainable here): the arguments of the
// OnResponseHeadersReceived handler, which chooses where the response body is saved.

using System;
using System.IO;

namespace FluentHttp
{
	public class ResponseHeadersReceivedEventArgs : EventArgs
	{
		public void SaveResponseIn(Stream stream)
		{
			SaveStream = stream;
		}

		internal Stream SaveStream { get; private set; }
	}
}
