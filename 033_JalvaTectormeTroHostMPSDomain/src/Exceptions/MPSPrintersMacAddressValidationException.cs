namespace JalvaTec.tormeTro.Host.MPS.Domain.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when the MPS server refuses a printer list because some printers have no MAC address, so the caller can send again without them.
    /// </summary>
    public class MPSPrintersMacAddressValidationException : Exception
    {
        public MPSPrintersMacAddressValidationException(string message) : base(message)
        {
        }
    }
}
