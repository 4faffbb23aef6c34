/*
 * Checks that LogsManager.WriteFile writes an encrypted .nci credentials file that the path
 * constructor reads back. The crypto method comes back from the file name. The enterprise key,
 * sync flags and both credentials come back from the content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.CredentialsImporter;
using JalvaTec.tormeTro.Common.Metadata.General;
using Xunit;

namespace Metadata.Tests
{
    public class CredentialsImporterTests
    {
        [Fact]
        public void WriteFile_WritesAnEncryptedNciFile_ThatThePathConstructorReadsBack()
        {
            string folder = TestFolder.Create();
            var writer = new LogsManager();
            writer.EnterpriseKey = "EK-NCI";
            // Generate encodes the IP, time, compression and crypto method into the name. The
            // reader later recovers Rijndael from it.
            writer.Filename = new FileLogInfo().Generate("10.1.2.3", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);
            writer.Folder = folder;
            writer.IsSyncPhysicalAccess = true;
            writer.IsSyncSecurePIN = true;
            writer.IsSyncPassword = true;
            // The second credential leaves full name, email, password and access type unset, so
            // reading must cope with missing values.
            writer.CredentialList = new List<Credential>
            {
                new Credential { UserLogin = @"DOM\ann", UserFullName = "Ann Lee", UserEmail = "ann@example.org", CodePin = "1111", CodePinSecurity = "9911",
                                 PhysicalAccess = "CARD-01", PhysicalAccessType = PhysicalAccessType.Expirable, PhysicalAccessExpirationDate = new DateTime(2030, 1, 2, 3, 4, 5), Password = "s3cret" },
                new Credential { UserLogin = @"DOM\bob", CodePin = "2222", CodePinSecurity = "9922", PhysicalAccess = "CARD-02", PhysicalAccessExpirationDate = new DateTime(2031, 6, 7, 8, 9, 10) }
            };
            writer.WriteFile();

            // The reader takes only the path; everything else comes from the file.
            var reader = new LogsManager(Directory.GetFiles(folder, "*.nci")[0]);

            Assert.Equal(CryptographyMethod.crtRijndaelManaged, reader.FileLogInfo.CryptoMethod);
            Assert.Equal("EK-NCI", reader.EnterpriseKey);
            Assert.True(reader.IsSyncPhysicalAccess && reader.IsSyncSecurePIN && reader.IsSyncPassword);
            Assert.Equal(2, reader.CredentialList.Count);
            // UserLogin "DOM\ann" comes back as LogonName "ann", without the domain part.
            Assert.Equal("ann", reader.CredentialList[0].LogonName);
            Assert.Equal(PhysicalAccessType.Expirable, reader.CredentialList[0].PhysicalAccessType);
            // The expiration date survives to the second.
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), reader.CredentialList[0].PhysicalAccessExpirationDate);
            Assert.Equal("s3cret", reader.CredentialList[0].Password);
            Assert.Equal("9922", reader.CredentialList[1].CodePinSecurity);
            Assert.Equal("CARD-02", reader.CredentialList[1].PhysicalAccess);
        }
    }
}
