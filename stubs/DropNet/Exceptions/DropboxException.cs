// Replacement for the DropNet client library (not obtainable here): the error handed to every
// failure callback, carrying the status code and an error response.

using System;
using System.Net;
using RestSharp;

namespace DropNet.Exceptions
{
	public class DropboxException : Exception
	{
		public DropboxException(IRestResponse response) : base(response.Content)
		{
			Response = response;
			StatusCode = response.StatusCode;
		}

		public IRestResponse Response { get; private set; }

		public HttpStatusCode StatusCode { get; private set; }
	}
}
