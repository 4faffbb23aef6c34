namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Paper size index of the HP per-size tables, named as the counter type the pages are
    /// stored under (the same map as HPStatistics.GetCounterTypeFromOID).
    /// </summary>
    public enum papers
    {
        A3Pages = 1,
        BPages = 2,
        A4Pages = 3,
        A4iPages = 10,
        BiPages = 11,
        LetterPages = 15,
        B5iPages = 17,
        TabloidPages = 24,
        LegalPages = 25,
        EnvelopePages = 26,
        ExecutivePages = 27,
        A4i2Pages = 34,
        Com10EnvelopePages = 44,
        B5EnvelopePages = 45,
        C5EnvelopePages = 46,
        OtherEnvelopePages = 72,
        OficioPages = 74,
        Oficio216Pages = 75,
        Folio216Pages = 78,
        Com9Pages = 80,
        Com10Pages = 81,
        Postcard148hagakiPages = 89,
        Postcard100hagakiPages = 90,
        MonarchPages = 91,
        B5jisPages = 100,
        A6Pages = 101,
        DLPages = 118,
        C6Pages = 122,
        CustomSizePages = 282
    }
}
