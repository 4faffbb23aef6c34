/*
 * Collects statistics from a device over a raw socket connection through the helperSocket type
 * instead of SNMP. All capability flags are false. Firmware version and serial number each open a
 * new helperSocket, send a three-byte request and clean up the reply. They dispose the socket on
 * both success and failure and return an empty string on any exception. Counter loading opens one
 * socket, sends six-byte requests for six counters in turn and disposes it at the end.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonTMT20X : EpsonStatistics
    {
        /// <summary>
        /// Each method assigns a new instance here before using it, so the field carries no
        /// connection from one call to the next.
        /// </summary>
        private helperSocket helperSocket;

        public EpsonTMT20X(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override string GetFirmwareVersion()
        {
            helperSocket = new helperSocket(_printerDevice.IpAddressResolved);

            try
            {
                Byte[] reqBuf = new byte[3] { 0x1d, 0x49, 0x41 };
                var buffer = helperSocket.getPrinterInformation(reqBuf);

                // Line breaks are removed and only the first five characters are kept. A reply
                // shorter than five characters makes Substring throw, and the catch turns that
                // into an empty string.
                string result = buffer.Replace("\r\n", string.Empty).Substring(0, 5);
                helperSocket.dispose();

                return result;
            }
            catch
            {
                helperSocket.dispose();
                return "";
            }
        }

        public override string GetSerialNumber()
        {
            helperSocket = new helperSocket(_printerDevice.IpAddressResolved);

            try
            {
                Byte[] reqBuf = new byte[3] { 0x1d, 0x49, 0x44 };
                var buffer = helperSocket.getPrinterInformation(reqBuf);

                // Unlike the firmware version, the whole reply is kept, with only CR LF pairs
                // removed.
                string result = buffer.Replace("\r\n", string.Empty);
                helperSocket.dispose();

                return result;
            }
            catch
            {
                helperSocket.dispose();
                return "";
            }
        }

        public override void LoadCountersList()
        {
            // One connection serves all six requests below and is disposed only at the end. There
            // is no try block here, so an exception from any request reaches the caller before
            // dispose runs.
            helperSocket = new helperSocket(_printerDevice.IpAddressResolved);

            // The request arrays differ only in their fifth byte, and each is sent unchanged to
            // GetCounterValues.
            Byte[] reqBufPagesPrinted = new byte[6] { 0x1d, 0x67, 0x32, 0x00, 0xc6, 0x00 };
            Byte[] reqBufCoverOpen = new byte[6] { 0x1d, 0x67, 0x32, 0x00, 0x94, 0x00 };
            Byte[] reqBufCutterError = new byte[6] { 0x1d, 0x67, 0x32, 0x00, 0x95, 0x00 };
            Byte[] reqBufOtherError = new byte[6] { 0x1d, 0x67, 0x32, 0x00, 0x96, 0x00 };
            Byte[] reqBufCompress = new byte[6] { 0x1d, 0x67, 0x32, 0x00, 0xb2, 0x00 };

            // The first two counters send the same request, so each gets the result of that
            // request sent separately.
            Counter counter = new Counter(CounterType.ScanQtde);
            counter.Total = helperSocket.GetCounterValues(reqBufPagesPrinted);
            Statistic.AddCounter(_printerDevice, counter);


            Counter counter1 = new Counter(CounterType.Black);
            counter1.Total = helperSocket.GetCounterValues(reqBufPagesPrinted);
            Statistic.AddCounter(_printerDevice, counter1);

            Counter counter2 = new Counter(CounterType.BlackLabel);
            counter2.Total = helperSocket.GetCounterValues(reqBufCoverOpen);
            Statistic.AddCounter(_printerDevice, counter2);

            Counter counter3 = new Counter(CounterType.BlackHorizontal);
            counter3.Total = helperSocket.GetCounterValues(reqBufCutterError);
            Statistic.AddCounter(_printerDevice, counter3);

            Counter counter4 = new Counter(CounterType.BlackA4);
            counter4.Total = helperSocket.GetCounterValues(reqBufOtherError);
            Statistic.AddCounter(_printerDevice, counter4);

            Counter counter5 = new Counter(CounterType.BlackVertical);
            counter5.Total = helperSocket.GetCounterValues(reqBufCompress);
            Statistic.AddCounter(_printerDevice, counter5);

            helperSocket.dispose();
        }
    }
}
