/*
 * Supplies the mail server settings and whether scan-flow mail notification is enabled.
 */
namespace JalvaTec.tormeTro.Host.Domain.MailModule
{
    public interface IMailService
    {
        MailServerSettings GetMailServerSettings();
        bool ScanFlowMailNotificationEnabled { get; }
    }
}
