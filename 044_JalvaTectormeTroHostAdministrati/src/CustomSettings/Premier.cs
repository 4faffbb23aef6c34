/*
 * Sets fixed client-specific values in Business.AdvancedSettings: interval-based file sending, its
 * two send intervals and the two monitoring intervals. SetCustomValues only writes static
 * settings, so it overwrites whatever those settings held before the call.
 */
using System;

namespace JalvaTec.tormeTro.Host.Administration.CustomSettings
{
    public class Premier
    {
        /// <summary>
        /// Método que tem valores customizados para o cliente
        /// </summary>
        public static void SetCustomValues()
        {
            Business.AdvancedSettings.SendFileSettings.SendTimeType = Business.AdvancedSettings.SendTimeType.Interval;
            Business.AdvancedSettings.SendFileSettings.NplNslSendInterval = 10;
            // SendInterval is held as a DateTime: a fixed date at midnight plus 10 minutes, so its
            // time of day is 00:10.
            Business.AdvancedSettings.SendFileSettings.SendInterval = new DateTime(2013, 4, 1).AddMinutes(10);
            Business.AdvancedSettings.MonitorationSettings.MonitorarionCompleteInterval = 60;
            Business.AdvancedSettings.MonitorationSettings.MonitorationSupliesInterval = 30;
        }
    }
}
