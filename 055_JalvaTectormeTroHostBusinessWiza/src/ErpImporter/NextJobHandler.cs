/*
 * Parameterless callback signature with no return value that carries no data.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public delegate void NextJobHandler();
}
