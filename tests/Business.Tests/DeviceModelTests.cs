using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Events.Enums;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Tools.ExportPrintersData;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// Tests in the HostDatabase collection share one HostDatabaseFixture, and xUnit runs them one
    /// after another, so rows saved by one test stay for the next. Each test uses its own serial
    /// numbers and MAC addresses to keep its lookups apart.
    /// </summary>
    [Collection("HostDatabase")]
    public class DeviceModelTests
    {
        private readonly HostDatabaseFixture _fixture;

        public DeviceModelTests(HostDatabaseFixture fixture)
        {
            _fixture = fixture;
        }

        private static SnmpEntry SavedV3Entry(string name)
        {
            SnmpEntry entry = new SnmpEntry
            {
                Name = name,
                Version = SnmpVersion.Version3,
                UserReadV3 = "reader",
                PassUserReadV3 = "read-secret",
                AuthenticationHashV3 = AuthenticationDigests.SHA1,
                AuthenticationLevelV3 = PrivacyProtocols.AES128,
                PrivacyPassword = "privacy-secret"
            };
            entry.Save();
            return entry;
        }

        private static PrinterDevice NewPrinter(string address, string serial, string mac)
        {
            return new PrinterDevice
            {
                AddressName = address,
                SerialNumber = serial,
                MacAddress = mac,
                Manufacturer = "Maker",
                Model = "Model 1",
                IsColor = true,
                SnmpEntry = SnmpEntry.GetDefault() ?? SavedV3Entry("default")
            };
        }

        [Fact]
        public void PrinterIsSavedWithItsEntryCountersAndSuppliesAndFoundBySerialAndByMac()
        {
            SnmpEntry entry = SavedV3Entry("v3 profile");
            HttpCredential credential = new HttpCredential { Name = "web", UserName = "admin", Password = "pw" };
            credential.Save();

            PrinterDevice printer = NewPrinter("printer-save", "SER-SAVE", "00-11-22-33-44-55");
            printer.SnmpEntry = entry;
            printer.HttpCredential = credential;
            printer.Save();

            CountersGroupReading counters = new CountersGroupReading { PrinterDeviceID = printer.Id, DateTimeRead = DateTime.Now };
            counters.CountersList.Add(new Counter(CounterType.Total) { Total = 1500, Mono = 1200, Color = 300 });
            counters.CountersList.Add(new Counter(CounterType.TotalCopies) { Total = 40 });
            counters.Insert();

            SupplyReading reading = new SupplyReading { PrinterDeviceID = printer.Id, CounterTotal = 1500, DateTimeRead = DateTime.Now };
            Supply toner = new Supply(SupplyType.Toner) { Description = "Black toner", MaxCapacity = 80, Level = 37 };
            // StatusRemain comes from the toner level: 37 of a capacity of 80 is 46.25 percent,
            // stored and checked below as 46.
            reading.SuppliesHistorics.Add(new SupplyHistoric { SupplyTypeID = (int)toner.Type, Description = toner.Description, StatusRemain = toner.CalcStatusSupply() });
            new SupplyReading().Update(reading);

            PrinterDevice bySerial = PrinterDevice.GetPrinterDeviceBySerialNumber("SER-SAVE");
            PrinterDevice byMac = PrinterDevice.GetPrinterDeviceByMacAddress("00-11-22-33-44-55");

            Assert.Equal(printer.Id, bySerial.Id);
            Assert.Equal(printer.Id, byMac.Id);
            Assert.True(bySerial.IsColor);
            Assert.Equal("v3 profile", bySerial.SnmpEntry.Name);
            Assert.Equal("read-secret", bySerial.SnmpEntry.PassUserReadV3);
            Assert.Equal(PrivacyProtocols.AES128, bySerial.SnmpEntry.AuthenticationLevelV3);
            Assert.Equal("admin", bySerial.HttpCredential.UserName);

            CountersGroupReading storedCounters = CountersGroupReading.Retrieve(bySerial);
            storedCounters.LoadCountersList();
            Assert.Contains(storedCounters.CountersList, c => c.Type == CounterType.Total && c.Color == 300);
            Assert.Contains(storedCounters.CountersList, c => c.Type == CounterType.TotalCopies && c.Total == 40);

            SupplyHistoric storedToner = SupplyReading.GetSuppliesReading(bySerial).SuppliesHistorics[0];
            Assert.Equal((int)SupplyType.Toner, storedToner.SupplyTypeID);
            Assert.Equal(46, storedToner.StatusRemain);
        }

        [Fact]
        public void EventIsOpenUntilSolvedAndClosedThenItIsHistory()
        {
            PrinterDevice printer = NewPrinter("printer-events", "SER-EVENTS", "00-11-22-33-44-66");
            printer.Save();

            Event jam = new Event
            {
                PrinterDeviceID = printer.Id,
                DescriptionCode = (int)DescriptionCode.Jam,
                Description = "Paper jam in tray 2",
                DateRaised = TimeFormat.GetDateTimeNowToString()
            };
            jam.Save();
            // A saved event that is not solved must be listed among the printer's open events.
            Assert.Single(Event.GetAllOpenEventsByPrinter(printer.Id), e => e.ID == jam.ID && !e.IsSolved);

            jam.IsSolved = true;
            jam.DateSolved = TimeFormat.GetDateTimeNowToString();
            // Solved and closed are both set before the save. Only then must the event leave the
            // open list and appear in the history with its solved date.
            jam.IsClosed = true;
            jam.Save();

            Assert.Empty(Event.GetAllOpenEventsByPrinter(printer.Id));
            Assert.Single(Event.GetHistoricEvents(printer.Id), e => e.ID == jam.ID && e.IsSolved && e.DateSolved != null);
        }

        [Fact]
        public void SavingADeviceAlreadyStoredUnderItsSerialMergesIntoThatRowAndDropsTheDuplicate()
        {
            PrinterDevice original = NewPrinter("printer-old-address", "SER-DUP", "00-11-22-33-44-77");
            original.Save();

            // The same device, found again at another address before its serial was read.
            PrinterDevice found = NewPrinter("printer-new-address", "", "00-11-22-33-44-88");
            // With an empty serial, this is saved as a second row. Its Id is kept so the test can
            // check that the row is removed once the serial matches.
            found.Save();
            int duplicateId = found.Id;

            // Saving with a serial that is already stored must give found the earlier row's Id,
            // keep the new address, and drop the row it was first saved as.
            found.SerialNumber = "SER-DUP";
            found.Save();

            Assert.Equal(original.Id, found.Id);
            Assert.Equal("printer-new-address", PrinterDevice.GetPrinterDeviceBySerialNumber("SER-DUP").AddressName);
            Assert.DoesNotContain(PrinterDevice.GetAllPrintersDevices(), p => p.Id == duplicateId);
        }

        [Fact]
        public void ExportWritesTheV3FieldsOnlyForAVersion3Entry()
        {
            PrinterDevice v3 = NewPrinter("printer-v3", "SER-V3", "");
            // These printers and entries are never saved, so the export works from the objects in
            // memory.
            v3.SnmpEntry = new SnmpEntry { Name = "v3", Version = SnmpVersion.Version3, UserReadV3 = "reader" };
            PrinterDevice v2 = NewPrinter("printer-v2", "SER-V2", "");
            v2.SnmpEntry = new SnmpEntry { Name = "v2", Version = SnmpVersion.Version2, CommunityRead = "public" };

            string file = Path.Combine(_fixture.Folder, "export.csv");
            new ExportPrintersHelper(file).ExportData(new List<PrinterDevice> { v3, v2 });
            string[] lines = File.ReadAllLines(file);

            // A version 3 line has 16 comma-separated fields, with the read user at index 6. A
            // version 2 line has 8. Splitting on commas holds only while no exported value
            // contains a comma.
            Assert.Equal(16, lines[0].Split(',').Length);
            Assert.Equal("reader", lines[0].Split(',')[6]);
            Assert.Equal(8, lines[1].Split(',').Length);
        }
    }
}
