/*
 * Callback signature that receives the total job count as an integer.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public delegate void GotSizeJobsHandler(int TotalJobs);
}
