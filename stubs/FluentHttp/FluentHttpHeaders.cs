// Replacement for the FluentHttp library (not obtainable here): the builder handed to
// FluentHttpRequest.Headers, collecting FluentHttpHeader pairs in the order they are added.

using System.Collections.Generic;

namespace FluentHttp
{
	public class FluentHttpHeaders
	{
		private List<FluentHttpHeader> headers = new List<FluentHttpHeader>();

		public FluentHttpHeaders Add(string name, string value)
		{
			headers.Add(new FluentHttpHeader(name, value));
			return this;
		}

		internal List<FluentHttpHeader> Items
		{
			get { return headers; }
		}
	}
}
