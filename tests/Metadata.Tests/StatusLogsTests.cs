/*
 * Checks that the StatusLogs6 LogsManager writes a compressed, encrypted .nsl file that the path
 * constructor reads back. The aliases pick the StatusLogs6 types over the EventLogs2 ones of the
 * same names. The helper builds a printer with one counter and one reading of two supplies; two
 * such printers are written. The test then checks device fields, counters, supply colours and
 * extra data on the second printer read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.StatusLogs6;
using Xunit;
using ComputerMetadata = JalvaTec.tormeTro.Common.Metadata.StatusLogs6.ComputerMetadata;
using LogsManager = JalvaTec.tormeTro.Common.Metadata.StatusLogs6.LogsManager;
using NetworkAddress = JalvaTec.tormeTro.Common.Metadata.StatusLogs6.NetworkAddress;

namespace Metadata.Tests
{
    public class StatusLogsTests
    {
        /// <summary>
        /// The counter splits total into black total - 10 and colour 10: total 2000 gives black
        /// 1990. The reading holds a black toner with extra data Level = low and a cyan toner
        /// without it.
        /// </summary>
        private static PrinterDevice Printer(int id, string address, int total)
        {
            var printer = new PrinterDevice { ID = id, AddressName = address, AddressPort = "9100", PrinterType = PrinterTypes.Types.SNMP, Manufacturer = "Acme", ModelName = "M400",
                                              SerialNumber = "S-" + id, IsColor = true, LastRead = new DateTime(2024, 5, 6, 7, 8, 9) };
            printer.CountersList.Add(new Counter { CounterType = "Total", CounterNumber = total, CounterNumberBlack = total - 10, CounterNumberColor = 10 });
            var reading = new SupplyReading { DateTimeRead = new DateTime(2024, 5, 6, 7, 0, 0), CounterTotal = total, CounterColor = 10 };
            reading.SuppliesHistorics.Add(new SupplyHistoric { SupplyType = "Toner", SupplyColorType = ColorTypes.Types.Black, StatusPercent = 40, MaxCapacity = 3000, PartNumber = "T-1",
                                                               DataEx = new List<DataExField> { new DataExField("Level", "low") } });
            reading.SuppliesHistorics.Add(new SupplyHistoric { SupplyType = "Toner", SupplyColorType = ColorTypes.Types.Cyan, StatusPercent = 90, MaxCapacity = 2000 });
            printer.ReadingsList.Add(reading);
            return printer;
        }

        [Fact]
        public void WriteFile_WritesACompressedEncryptedNslFile_ThatThePathConstructorReadsBack()
        {
            string folder = TestFolder.Create();
            // The same generated name feeds both FileLogInfo and Filename, so they agree.
            string name = new FileLogInfo().Generate("10.1.2.3", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);

            var writer = new LogsManager();
            writer.Folder = folder;
            writer.FileLogInfo = new FileLogInfo(name);
            writer.Filename = name;
            writer.EnterpriseKey = "EK-NSL";
            writer.ProductName = "tormeTro Host";
            writer.TimeZoneID = 15;
            writer.ComputerMetadata = new ComputerMetadata("Linux", "SN-1", "HOST1");
            writer.ComputerMetadata.NetworksAddresses.Add(new NetworkAddress("10.1.2.3", "255.255.255.0", "00-11-22-33-44-55"));
            writer.PrintersDevicesList.Add(Printer(1, "10.1.2.50", 1000));
            writer.PrintersDevicesList.Add(Printer(2, "10.1.2.51", 2000));
            writer.WriteFile();

            // The reader takes the path plus a true flag.
            var reader = new LogsManager(Directory.GetFiles(folder, "*.nsl")[0], true);

            // The prefix comes from the name stored in the file.
            Assert.StartsWith("06-11-", reader.Filename);
            Assert.Equal("EK-NSL", reader.EnterpriseKey);
            Assert.Equal(15, reader.TimeZoneID);
            Assert.Equal("10.1.2.3", reader.ComputerMetadata.NetworksAddresses[0].IP);
            // Both printers come back, in the order written.
            Assert.Equal(2, reader.PrintersDevicesList.Count);
            PrinterDevice second = reader.PrintersDevicesList[1];
            Assert.Equal(2, second.ID);
            Assert.Equal(PrinterTypes.Types.SNMP, second.PrinterType);
            Assert.True(second.IsColor);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), second.LastRead);
            // 2000 - 10 from the helper.
            Assert.Equal(1990, second.CountersList[0].CounterNumberBlack);
            Assert.Equal(2, second.ReadingsList[0].SuppliesHistorics.Count);
            // Supplies keep their order; index 1 is the cyan toner.
            Assert.Equal(ColorTypes.Types.Cyan, second.ReadingsList[0].SuppliesHistorics[1].SupplyColorType);
            // Extra data survives only on the supply that had it.
            Assert.Equal("low", second.ReadingsList[0].SuppliesHistorics[0].DataEx[0].Value);
        }
    }
}
