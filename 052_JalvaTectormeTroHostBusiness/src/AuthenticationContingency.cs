/*
 * Plain flags: whether contingency is on and whether it uses user/password, PIN or card.
 */
namespace JalvaTec.tormeTro.Host.Business
{
    public class AuthenticationContingency
    {
        public bool EnableContingency { get; set; }
        public bool UseUserPass { get; set; }
        public bool UsePin { get; set; }
        public bool UseCard { get; set; }
    }
}
