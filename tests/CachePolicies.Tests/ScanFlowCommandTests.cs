using System;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands;
using Xunit;

namespace CachePolicies.Tests
{
    /// <summary>
    /// The checks of a scan flow file sent to the service's V4 routes.
    /// </summary>
    public class ScanFlowCommandTests
    {
        [Fact]
        public void AFileThatAsksForOcrMustBeAScan()
        {
            var validator = new ScanFlowFileCommandValidator();
            var command = new ScanFlowFileCommand { ScanFlowBatchID = Guid.NewGuid(), FileName = "page.pdf", ScanFlowFileType = ScanFlowFileType.Scan, OCRIsRequired = true, OCRLanguage = ScanFlowFileOCRLanguage.Portuguese };
            Assert.True(validator.Validate(command).IsValid);

            command.ScanFlowFileType = ScanFlowFileType.Xml;
            Assert.False(validator.Validate(command).IsValid);
        }
    }
}
