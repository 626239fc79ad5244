/*
 * Carries a token response; the property names follow the OAuth 2.0 token field spelling.
 */
namespace WaterResource.Data.Dto
{
    public class AppTokenDto
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string refresh_token { get; set; }
        public long expires_in { get; set; }
    }
}
