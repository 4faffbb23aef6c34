using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils;
using Xunit;

namespace PrintersMonitorTest.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one named collection one at a time, so the patches this test
    /// switches on never overlap another test of that collection.
    /// </summary>
    [Collection("HostDatabase")]
    public class ReplayTests
    {
        /// <summary>
        /// Looks up a non-public instance field by name on the object's runtime type. A wrong name
        /// makes GetField return null, so GetValue throws NullReferenceException, and a wrong T
        /// throws InvalidCastException.
        /// </summary>
        internal static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// The test bench's replay switch patches the SNMP calls of the statistics library, so an
        /// HP read runs from a recorded walk with no printer behind the address.
        /// </summary>
        [Fact]
        public void WithReplayOnAnHPIsReadFromARecordedWalk()
        {
            using (Form1 form = new Form1())
            {
                // The walk is read from a Walks folder beside the test assembly, so it must be
                // copied to the output directory.
                Field<List<TestFile>>(form, "_testFiles").Add(new TestFile
                {
                    FileName = "HPLaserJet600.txt",
                    FileTypeID = (int)TestFileType.SNMP_Walk_Probe,
                    PhysicalFile = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Walks", "HPLaserJet600.txt"))
                });
                CheckBox runAsTest = Field<CheckBox>(form, "ckbRunAsTest");
                runAsTest.Checked = true;
                // The try keeps a failing assertion from leaving the box ticked.
                try
                {
                    PrinterDevice printer = new PrinterDevice
                    {
                        AddressName = "127.0.0.1",
                        SnmpEntry = new SnmpEntry { Version = SnmpVersion.Version1, CommunityRead = "public", Timeout = 500, Retries = 1 },
                        HttpCredential = new HttpCredential()
                    };
                    DataInformation data = new DataInformation(printer, null, true);
                    data.LoadCountersAndSupplies();
                    PrinterDevice read = data.PrinterDevice;

                    Assert.Equal("HP", read.Manufacturer);
                    Assert.Equal("LaserJet 600 M602", read.Model);
                    Assert.Equal("CNBCB12345", read.SerialNumber);
                    // Single also proves that exactly one counter of each type was built.
                    Assert.Equal(52000, read.CountersList.Single(c => c.Type == CounterType.EngineCylces).Total);
                    Assert.Equal(1200, read.CountersList.Single(c => c.Type == CounterType.DuplexCounter).Total);
                    Supply toner = read.SuppliesList.Single();
                    Assert.Equal("black", toner.ColorantValue);
                    Assert.Equal(24000, toner.MaxCapacity);
                    Assert.Equal(12000, toner.Level);
                }
                finally
                {
                    // Unchecking takes the patches off again.
                    runAsTest.Checked = false;
                }
            }
        }
    }
}
