using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Managers;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Esta classe implementa as funcionalidades para obter informações das
    /// impressoras TaskAlfa4012i da Jalrovik
    /// </summary>         
    public class JalrovikTaskAlfa4012i : JalrovikStatistics
    {
        #region Construtores

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        /// <param name="pd"></param>
        public JalrovikTaskAlfa4012i(PrinterDevice pd)
        {
            // Counters and supplies for the TaskAlfa 4012i.
            _printerDevice = pd;
        }

        #endregion


        #region Métodos

        /// <summary>
        /// Indica se a impressora é copiadora
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// This model is set as monochrome. The counters below therefore copy Total into Mono.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            string pn = "";
            // Every continuous cartridge gets the part number from row 1 of the supplies table,
            // and its description is replaced with "Toner Black " plus that number. With several
            // cartridges, they would all get the same value.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.ContinuousCartridge)
                {
                    //Ao invés de recuperar o valor da a .1.3.6.1.2.1.43.11.1.1.9.1.1, recupearamos a referência na coluna de 43.11.1.6
                    //43.11.1.1.6.1.n, onde n é a quantidade de consumiveis existentes na impressora.
                    //O consumivel Toner Black, somente há 1 na impressora portanto:

                    pn = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    supply.Description = "Toner Black " + pn;
                    supply.PartNumber = pn;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            //Criando contador de Total Print 
            Counter counterTopoPrint = new Counter(CounterType.TotalPrinter);
            counterTopoPrint.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            // On this mono model, Mono mirrors Total.
            counterTopoPrint.Mono = counterTopoPrint.Total;
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterTopoPrint);

            //Criando Contador mono
            Counter counterMono = new Counter(CounterType.BlackWhiteCounter);
            // Mono is read from the second history column and copied into Mono.
            counterMono.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counterMono.Mono = counterMono.Total;
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterMono);

            //Ciando contador total
            Counter counterTotal = new Counter(CounterType.TotalColor);
            counterTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counterTotal.Mono = counterTotal.Total;
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterTotal);

            //Ajustar os contadores
            foreach (Counter c in _printerDevice.CountersList)
            {
                // This loop runs after the three counters above were added, so it sees them as
                // well. It changes only fields and never removes anything, so enumerating the live
                // list does not throw.
                if (c.Type == CounterType.TotalLargeBlackCoverage)
                {
                    c.Mono = 0;
                    c.Color = 0;
                }
                if (c.Type == CounterType.TotalScanned)
                {
                    // A scanned counter is retyped as sent rather than removed, so its values are
                    // kept under the new type.
                    c.Type = CounterType.TotalSent;
                }

            }
        }

        #endregion


    }
}
