/*
 * Checks that a users synchronization file written by Nsu.Write, with GZip compression and
 * Rijndael encryption, reads back through Nsu.GetNsu with its sync type, enterprise key, users in
 * order and their fields intact.
 */
using System;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.UsersSync;
using Xunit;

namespace Metadata.Tests
{
    public class UsersSyncTests
    {
        [Fact]
        public void Write_WritesACompressedEncryptedNsuFile_ThatGetNsuReadsBack()
        {
            // A new folder for each run, so the first *.nsu file the read picks up can only be the
            // one this test wrote.
            string folder = TestFolder.Create();
            var staff = new Group { GroupName = "Staff" };
            var nsu = new Nsu { EnterpriseKey = "EK-NSU" };
            var ann = new User { Logon = "ann", Email = "ann@example.org", PinCode = "1111" };
            ann.GroupsList.Add(staff);
            var bob = new User { Logon = "bob" };
            bob.GroupsList.Add(staff);
            nsu.UsersSynchronization.ListToAdd.Add(ann);
            nsu.UsersSynchronization.ListToAdd.Add(bob);

            Nsu.Write(nsu, folder, SynchronizationType.Users, "10.1.2.3", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);
            Nsu read = Nsu.GetNsu(Directory.GetFiles(folder, "*.nsu")[0]);

            Assert.Equal(SynchronizationType.Users, read.SyncType);
            Assert.Equal("EK-NSU", read.EnterpriseKey);
            Assert.Equal(2, read.UsersSynchronization.ListToAdd.Count);
            Assert.Equal("1111", read.UsersSynchronization.ListToAdd[0].PinCode);
            Assert.Equal("bob", read.UsersSynchronization.ListToAdd[1].Logon);
            // Both users were given the one Group instance, and the read must keep that sharing:
            // the two GroupsList entries are the same object, not two equal copies.
            Assert.Same(read.UsersSynchronization.ListToAdd[0].GroupsList[0], read.UsersSynchronization.ListToAdd[1].GroupsList[0]);
        }
    }
}
