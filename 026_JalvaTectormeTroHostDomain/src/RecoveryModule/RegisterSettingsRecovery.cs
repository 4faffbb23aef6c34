/*
 * One key/value pair of register settings carried in recovery data.
 */
namespace JalvaTec.tormeTro.Host.Domain.RecoveryModule
{
    public class RegisterSettingsRecovery
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
