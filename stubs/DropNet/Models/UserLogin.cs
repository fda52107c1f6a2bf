// Replacement for the DropNet client library (not obtainable here): an OAuth token and its
// secret, used for both request tokens and access tokens.

namespace DropNet.Models
{
	public class UserLogin
	{
		public string Token { get; set; }

		public string Secret { get; set; }
	}
}
