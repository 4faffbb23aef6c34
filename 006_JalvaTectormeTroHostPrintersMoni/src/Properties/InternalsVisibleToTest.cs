using System.Runtime.CompilerServices;

// The printers monitor test bench (077) runs the engines one by one, including the ones kept
// internal to this library (DevelopDefaultEngine, HPPlotterXmlEngine, AlarisDefaultModel).
[assembly: InternalsVisibleTo("JalvaTec.tormeTro.Host.PrintersMonitor.Test")]
