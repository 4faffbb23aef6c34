/*
 * A plain pair of name and value strings; each stays null until set.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule
{
    public class Parameter
    {
        #region Public Properties

        public string Name { get; set; }

        public string Value { get; set; }

        #endregion
    }
}
