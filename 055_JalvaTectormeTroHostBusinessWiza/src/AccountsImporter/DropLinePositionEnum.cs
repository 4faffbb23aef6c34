/*
 * Bit flags for where a drop line sits relative to a node; positions combine with bitwise OR.
 */
using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    [Flags]
    public enum DropLinePositionEnum
    {
        None = 0,
        OnNode = 1,
        AboveNode = 2,
        BelowNode = 4,
        All = OnNode | AboveNode | BelowNode
    }
}
