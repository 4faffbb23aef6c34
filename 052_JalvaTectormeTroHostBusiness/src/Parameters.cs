using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// Named values of the Parameters table for callers that keep their own parameter names
    /// (USB monitoring, values pushed by the MPS server).
    /// </summary>
    public static class Parameters
    {
        /// <summary>
        /// Stored text of the parameter, or null when no row has that name.
        /// </summary>
        public static string Get(string name)
        {
            return new ParametersDB().Retrieve(name);
        }

        /// <summary>
        /// Same upsert as the settings classes: Insert when the name has no row, Update otherwise.
        /// </summary>
        public static void Set(string name, string value)
        {
            ParametersDB parametersDB = new ParametersDB();

            if (parametersDB.Retrieve(name) == null)
            {
                parametersDB.Insert(name, value);
            }
            else
            {
                parametersDB.Update(name, value);
            }
        }
    }
}
