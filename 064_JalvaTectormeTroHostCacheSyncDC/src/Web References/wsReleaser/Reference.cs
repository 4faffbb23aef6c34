namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.wsReleaser
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void PrinterDataCompletedEventHandler(object sender, PrinterDataCompletedEventArgs e);
}
