/*
 * Lists the two OAuth 2 authorization flows: Token and Code.
 */
namespace DropNet.Authenticators
{
    public enum OAuth2AuthorizationFlow
	{
		Token,
		Code
	}
}
