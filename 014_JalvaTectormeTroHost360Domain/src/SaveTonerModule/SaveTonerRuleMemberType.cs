/*
 * Flag kinds of rule member; Printer | ManufacturerFilter combines to 3.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    [Flags]
    public enum SaveTonerRuleMemberType
    {
        Printer=1,
        ManufacturerFilter=2,
    }
}
