// Replacement for the FluentHttp library (not obtainable here): the builder handed to
// FluentHttpRequest.Body, collecting the request body as text.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace FluentHttp
{
	public class FluentHttpBody
	{
		private StringBuilder text = new StringBuilder();

		/// <summary>
		/// Appends the fields as a url-encoded form, "k=v&amp;k2=v2", joined to earlier text
		/// with "&amp;".
		/// </summary>
		public FluentHttpBody Append(Dictionary<string, object> parameters)
		{
			foreach(KeyValuePair<string, object> pair in parameters){
				if(text.Length > 0){
					text.Append('&');
				}
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture) ?? "";
				text.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(value));
			}
			return this;
		}

		/// <summary>
		/// Appends raw text as it is.
		/// </summary>
		public FluentHttpBody Append(string body)
		{
			text.Append(body);
			return this;
		}

		internal string Text
		{
			get { return text.ToString(); }
		}
	}
}
