// Replacement for the RestSharp library (not obtainable here): a request that records every
// header added to it, in order, in Parameters.

using System.Collections.Generic;

namespace RestSharp
{
	public class RestRequest : IRestRequest
	{
		public RestRequest()
		{
			Parameters = new List<Parameter>();
		}

		public List<Parameter> Parameters { get; private set; }

		public IRestRequest AddHeader(string name, string value)
		{
			Parameters.Add(new Parameter { Name = name, Value = value });
			return this;
		}
	}
}
