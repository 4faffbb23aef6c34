/*
 * Exception type whose four constructors pass their arguments unchanged to the matching base
 * Exception constructors and add no state of their own.
 */
using System;
using System.Runtime.Serialization;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public class MainPrinterNotFoundException : Exception
    {
        public MainPrinterNotFoundException() { }  
  
        public MainPrinterNotFoundException(string message) : base(message) { }  
  
        public MainPrinterNotFoundException(string message, Exception innerException) : base(message, innerException) { }  

        /// <summary>
        /// Rebuilds the exception from serialized data, and the base class restores its own fields.
        /// </summary>
        protected MainPrinterNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }  
    }
}
