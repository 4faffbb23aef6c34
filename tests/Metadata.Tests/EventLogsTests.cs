/*
 * Checks that the EventLogs2 LogsManager writes a compressed, encrypted .npa file that the path
 * constructor reads back. The writer gets computer metadata, one printer with two events, product
 * fields and a FileEventInfo whose name becomes the log name. The reader restores all of these,
 * including the event dates and extra data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;
using JalvaTec.tormeTro.Common.Metadata.General;
using Xunit;

namespace Metadata.Tests
{
    public class EventLogsTests
    {
        [Fact]
        public void WriteFile_WritesACompressedEncryptedNpaFile_ThatThePathConstructorReadsBack()
        {
            string folder = TestFolder.Create();
            // IP, compression and crypto method; its Name becomes the log name below.
            var info = new FileEventInfo("10.1.2.3", CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);

            // The third argument is the computer name, read back as "HOST1".
            var computer = new ComputerMetadata("Linux", "SN-1", "HOST1");
            computer.NetworksAddresses.Add(new NetworkAddress("10.1.2.3", "255.255.255.0", "00-11-22-33-44-55"));
            var printer = new Printer { PrinterName = "Hall", ModelName = "M400", Manufacturer = "Acme", SerialNumber = "S-1", AddressName = "10.1.2.50", AddressPort = "9100", AddressMac = "0a-1b-2c-3d-4e-5f" };
            // An open event with start time, severity, training level and unit.
            printer.EventsList.Add(new EventItem { RFCCode = 1101, EventStatus = EventsStatus.Open, StartedDateTime = new DateTime(2024, 5, 6, 7, 8, 9), SeverityLevel = 3, TrainingLevel = 1, Unit = 2, AdditionalInfo = "Paper jam" });
            // A historic event with a resolved time and one extra data field, Tray = 2.
            printer.EventsList.Add(new EventItem { RFCCode = 1102, EventStatus = EventsStatus.Historic, StartedDateTime = new DateTime(2024, 5, 1, 1, 0, 0), ResolvedDateTime = new DateTime(2024, 5, 2, 2, 0, 0),
                                                   AdditionalInfo = "Toner low", DataEx = new List<DataExField> { new DataExField("Tray", "2") } });

            var writer = new LogsManager();
            writer.ComputerMetadata = computer;
            writer.EnterpriseKey = "EK-NPA";
            writer.Printers = new List<Printer> { printer };
            writer.Folder = folder;
            writer.ProductName = "tormeTro Host";
            writer.ProductVersion = "1.0";
            writer.IsSync = true;
            writer.TimeZoneID = 15;
            writer.FileEventInfo = info;
            writer.LogName = info.Name;
            writer.WriteFile();

            // The reader is given only the path.
            var reader = new LogsManager(Directory.GetFiles(folder, "*.npa")[0]);

            // Version 2 comes from the file; the writer never set it.
            Assert.Equal(2, reader.FileEventInfo.Version);
            Assert.Equal("EK-NPA", reader.EnterpriseKey);
            Assert.True(reader.IsSync);
            Assert.Equal(15, reader.TimeZoneID);
            Assert.Equal("HOST1", reader.ComputerMetadata.ComputerName);
            Assert.Equal("00-11-22-33-44-55", reader.ComputerMetadata.NetworksAddresses[0].MacAddress);
            Printer read = Assert.Single(reader.Printers);
            Assert.Equal("Hall", read.PrinterName);
            // The lower-case MAC written for the printer reads back in upper case.
            Assert.Equal("0A-1B-2C-3D-4E-5F", read.AddressMac);
            Assert.Equal(2, read.EventsList.Count);
            // Events keep their order and exact times.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), read.EventsList[0].StartedDateTime);
            Assert.Equal(3, read.EventsList[0].SeverityLevel);
            Assert.Equal(EventsStatus.Historic, read.EventsList[1].EventStatus);
            Assert.Equal(new DateTime(2024, 5, 2, 2, 0, 0), read.EventsList[1].ResolvedDateTime);
            Assert.Equal("2", read.EventsList[1].DataEx[0].Value);
        }
    }
}
