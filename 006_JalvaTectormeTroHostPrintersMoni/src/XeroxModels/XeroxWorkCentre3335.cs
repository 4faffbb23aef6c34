/*
 * Reports a model with constant capability flags and cuts its firmware version out of the system
 * description. Counters come from the base class with the mono and color values of total counters
 * zeroed. Supplies also come from the base class and are then adjusted: toner rows and
 * Staples-typed rows get part and serial numbers parsed from two fixed description OIDs, and
 * Staples rows become a black drum cartridge.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    #region Classe XeroxWorkCentre3335
    /// <summary>
    /// Implementação da impressora WorkCentre 3335DN
    /// </summary>
    public class XeroxWorkCentre3335 : XeroxStatistics
    {
        #region Construtor
        /// <summary>
        /// Construtor principal
        /// </summary>
        /// <param name="printerDevice">PrinterDevice</param>
        public XeroxWorkCentre3335(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
        #endregion

        #region Método Sobrescritos

        /// <summary>
        /// Verificar se a impressora e colorida
        /// </summary>
        public override void GetIsColor()
        {
            // These flags are constants and are not read from the device.
            _printerDevice.IsColor = false;
        }

        /// <summary>
        /// Verificar se a impressora e copiadora
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Verificar se a impressora e duplex
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Verificar se a impressora e fax
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Verificar se a impressora e scan
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {

            // Everything before the first "; " is dropped, the remaining "; " markers are removed
            // and ", " becomes "¬". For example, "Model; SS 1.0, NC 2.0" gives "SS 1.0¬NC 2.0".
            string retorno = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString();
            int indice = retorno.IndexOf("; ");
            try
            {
                return retorno.Remove(0, indice).Replace("; ", "").Replace(", ", "¬").TrimEnd().TrimStart();
            }
            catch
            {
                // With no "; " the index is -1, Remove throws, and the base class version is
                // returned.
                return base.GetFirmwareVersion();
            }
        }

        /// <summary>
        /// Carrega lista de contadores
        /// </summary>
        public override void LoadCountersList()
        {       
            base.LoadCountersList();
			foreach (Counter counter in _printerDevice.CountersList)
			{
				if (counter.Type == CounterType.Total)
				{
                    // Only Total counters change; Mono and Color both become 0.
                    counter.Mono = counter.Color = 0;
				}
			}
		}

		/// <summary>
		/// Carrega lista de suprimentos
		/// </summary>
        public override void LoadSuppliesList()
        {
            // The base call runs first, since the loop only adjusts the supplies it has added.
            base.LoadSuppliesList();

            foreach (Supply oSupply in _printerDevice.SuppliesList)
			{
                if (oSupply.Type == SupplyType.Toner)
                {
                    // Every toner row reads row 1 of the description column, and every Staples row
                    // reads row 2, whatever row the supply came from.
                    GetPartNumber(oSupply, ".1.3.6.1.2.1.43.11.1.1.6.1.1"); 
                    GetSerialNumberSupply(oSupply, ".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }
                if (oSupply.Type == SupplyType.Staples)
                {
                    // Staples-typed rows are reported as a black drum cartridge.
                    oSupply.Type = SupplyType.DrumCartridge;
                    oSupply.ColorantValue = "Black";
                    GetPartNumber(oSupply, ".1.3.6.1.2.1.43.11.1.1.6.1.2");
                    GetSerialNumberSupply(oSupply, ".1.3.6.1.2.1.43.11.1.1.6.1.2");
                }
			}
         }

        #region Métodos Privados
        /// <summary>
        /// Obitem o serial do cartucho
        /// </summary>
        /// <param name="supply"></param>
        /// <param name="oid"></param>
        private void GetSerialNumberSupply(Supply supply, string oid)
        {
            try
            {
                
                // The serial is the text after "S/N ", with the first five characters dropped when
                // "CRUM-" appears, e.g. "Toner; P/N ABC123;S/N CRUM-999" gives 999. A missing "S/N
                // " makes Remove throw and leaves the serial empty.
                string resultado = SnmpHelper.GetResponse(oid, _printerDevice).ToString();
                int startChar = resultado.IndexOf("S/N ");

                string resultado2 = resultado.Remove(0, startChar).Replace("S/N ", "");

                if (resultado2.Contains("CRUM-"))
                    resultado2 = resultado2.Remove(0, 5);

                supply.SerialNumber = resultado2;
            }
            catch 
            {
                supply.SerialNumber = "";
            }
        }

        /// <summary>
        /// Obitem o part number do cartucho
        /// </summary>
        /// <param name="item">Supply</param>
        /// <param name="oid">OID</param>
        private void GetPartNumber(Supply item, string oid)
        {
            
            try
            {
                // The part number runs from after "P/N " to the next ";", e.g. "Toner; P/N
                // ABC123;S/N CRUM-999" gives ABC123. A missing "P/N " or ";" throws and leaves it
                // empty.
                string resultado = SnmpHelper.GetResponse(oid, _printerDevice).ToString();
                int startChar = resultado.IndexOf("P/N ");
                string resultado2 = resultado.Remove(0, startChar).Replace("P/N ", "");
                int startChar2 = resultado2.IndexOf(';');
                resultado2 = resultado2.Remove(startChar2, resultado2.Length - startChar2);

                item.PartNumber = resultado2;
            }
            catch 
            {
                item.PartNumber = "";
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
