// Replacement for the RestSharp library (not obtainable here): one name/value pair kept by a
// RestRequest, so the headers added to it can be read back.

namespace RestSharp
{
	public class Parameter
	{
		public string Name { get; set; }

		public string Value { get; set; }
	}
}
