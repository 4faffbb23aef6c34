/*
 * Name and string value pair for one stored setting.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class Parameter
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
    }
}
