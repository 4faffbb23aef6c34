using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// USB/SNMP variant of the same model. It has no JSON counters, so only base counters are
    /// loaded, and it uses the same supply normalisation.
    /// </summary>
    public class SamsungSCX472_SnmpUsb : SamsungStatistics
    {
        public SamsungSCX472_SnmpUsb(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// / Verifica se a impressora é colorida ou não 
        /// </summary>

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        /// <summary>
        /// Verifica se a impressora é Duplex ou não
        /// </summary>

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Verifica se a impressora é Copier ou não
        /// </summary>

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Verifica se a impressora é Fax ou não
        /// </summary>
        /// 
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Verifica se a impressora é Scann ou não
        /// </summary>

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }


        /// <summary>
        /// MAC ADDRESS da impressora na tabela
        /// </summary>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        public override string GetMacAddress(PrinterDevice printerDevice)
        {
            return "";
        }

        /// <summary>
        /// Carrega os contadores do SAMSUNG SCX472 SnmpUsb
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        /// <summary>
        /// Carrega os suprimentos
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (JalvaTec.tormeTro.Host.Business.Supplies.Supply objSupply in _printerDevice.SuppliesList)
            {
                if (objSupply.StatusRemain < 0)
                {
                    objSupply.StatusRemain = -2;
                    objSupply.Level = -2;
                }

                //  Verifica se o Fuser kit é monocromativo
                if (objSupply.Type == SupplyType.FuserKit)
                {
                    objSupply.ColorantValue = "NoApply";
                }
                // Ajusta o Transfer roller
                if ((objSupply.ColorantValue.ToLower().Contains("black")) && objSupply.Description.ToLower().Contains("transfer roller"))
                {
                    objSupply.ColorantValue = "NoApply";
                    objSupply.Type = SupplyType.TransferRoller;
                }

                if (objSupply.Type == SupplyType.Other)
                {
                    objSupply.Type = SupplyType.HCTonerCartridge;
                    objSupply.ColorantValue = "NoApply";
                }
            }
        }
    }
}
