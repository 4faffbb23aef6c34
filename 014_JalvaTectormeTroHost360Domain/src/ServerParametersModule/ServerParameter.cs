namespace JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule
{
    /// <summary>
    /// A name and value pair published by the server and kept in the local cache.
    /// </summary>
    public class ServerParameter
    {
        public int ServerParameterID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
