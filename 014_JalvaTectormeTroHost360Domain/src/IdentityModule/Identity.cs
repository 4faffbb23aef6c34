/*
 * Token data returned by GenerateToken: the access token text, its type and its expiration date.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.IdentityModule
{
    public class Identity
    {
        public string AccessToken { get; set; }
        public DateTime ExpirationDate { get; set; }
        public String TokenType { get; set; }
    }
}
