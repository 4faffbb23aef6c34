/*
 * Group that belongs to a domain. Assigning Domain copies its DomainObjectID into DomainID, or
 * sets DomainID to null when the domain is null. The ID is copied once and does not follow later
 * changes to the domain.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class Group
    {
        private DomainObject _domain;
        public int GroupID { get; set; }
        public string Name { get; set; }
        public int? DomainID { get; set; }

        public DomainObject Domain
        {
            get { return _domain; }
            set
            {
                if (value != null)
                {
                    DomainID = value.DomainObjectID;
                }
                else
                {
                    DomainID = null;
                }
                _domain = value;
            }
        }
    }
}
