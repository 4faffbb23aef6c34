/*
 * Adjusts base-class results for this model: supplies typed Staples become Drum, total counters
 * get mono and color zeroed, and the firmware version is rebuilt from the system description.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    #region Classe XeroxWorkCentre3345
    /// <summary>
    /// Implementação da impressora WorkCentre 3345
    /// </summary>
    class XeroxWorkCentre3345 : XeroxStatistics
    {
        #region Construtor
        /// <summary>
        /// Construtor principal
        /// </summary>
        /// <param name="printerDevice">PrinterDevice</param>
        public XeroxWorkCentre3345(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
        #endregion

        #region Métodos Sobrescritos
        /// <summary>
        /// Carrega lista de suprimentos
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList ();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Only the Type changes; every other value the base class read stays.
                if (item.Type == SupplyType.Staples)
                    item.Type = SupplyType.Drum;
            }
        }

        /// <summary>
        /// Carrega lista de contadores
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList ();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    // Only Total counters change.
                    counter.Mono = counter.Color = 0;
                }
            }
        }

        /// <summary>
        /// Retorna a versão do firmware
        /// </summary>
        /// <returns></returns>
        public override string GetFirmwareVersion()
        {
            // The system description is split on commas, and the last space-separated word of each
            // of the first three parts is labelled. For example, "X 1.2, Y 3.4, Z 5.6" gives
            // "System Software Version:1.2¬Network Controller:3.4¬User Interface:5.6", and fewer
            // than three parts throws out of this method uncaught.
            string[] fv = SnmpHelper.GetResponse("1.3.6.1.2.1.1.1.0", _printerDevice).ToString().Split(',');
            string[] swfv = fv[0].Split(' ');
            string[] nwfv = fv[1].Split(' ');
            string[] uifv = fv[2].Split(' ');

            return "System Software Version:" + swfv[swfv.Length - 1] + "¬Network Controller:" + nwfv[nwfv.Length - 1] + "¬User Interface:" + uifv[uifv.Length - 1];
        }

        #endregion
    }
    #endregion
}
