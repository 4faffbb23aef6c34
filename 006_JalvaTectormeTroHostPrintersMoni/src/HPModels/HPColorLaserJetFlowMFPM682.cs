using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetFlowMFPM682 : HPStatistics
    {
        public HPColorLaserJetFlowMFPM682(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList() //Modelo com largura diferente da linha padrao usada. Procede a seguinte correcao...
        {
            // Uses the FutureSmart supply loading instead of the base class, then remaps the types
            // this device reports incorrectly.
            new HPFutureSmartDefault(_printerDevice).LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.TransferUnit) //O nome eh incorreto no Printer, portanto e feita a correcao...
                {
                    supply.Type = SupplyType.TransferKit;
                }

                if (supply.Type == SupplyType.DispositivoDeEnergia) //O nome eh incorreto no Printer, portanto e feita a correcao...
                {
                    supply.Type = SupplyType.FuserKit;
                }

                if (supply.Type == SupplyType.Chassi) //O nome eh incorreto no Printer, portanto e feita a correcao...
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }

                if (supply.Type == SupplyType.TonerKitCartridge) //O nome eh incorreto no Printer, portanto e feita a correcao...
                {
                    supply.Type = SupplyType.BlackSupply;
                }

                if (supply.Type == SupplyType.Staples)//Correção de nao preenchimento de nivel de tinta
                {
                    // The negative sentinels stand in for the missing staple level so it is not
                    // read as an empty supply.
                    supply.MaxCapacity = -2;
                    supply.Level = -3;
                }
            }
        }


        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();

            // This foreach iterates the live list; removal is only safe because break exits
            // immediately after it.
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.TransmissionOrCopyMonochromatic)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            // A4 counters are loaded last using the unit set for this model's different paper
            // width.
            new HPNewA4Units(_printerDevice).LoadCountersList(); //Modelo com largura diferente da linha padrao usada.
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

    }
}
