/*
 * Names a group inside a domain, holding its ID, its name and a reference to the owning Domain
 * object.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;


namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents DomainGroup
    /// </summary>
    public class DomainGroup
    {

        #region    Class Variables

        private int _domainGroupID;
        private string _name;
        /// <summary>
        /// Owning Domain, null until assigned; the setter stores the caller's object itself, so
        /// later changes to that Domain are visible through this group.
        /// </summary>
        private Domain _domain;

        #endregion

        #region    Public Properties

        /// <summary>
        /// DomainGroupID property identification.
        /// </summary>
        public int DomainGroupID
        {
            get { return _domainGroupID; }
            set { _domainGroupID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Domain Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        #endregion

    }
}
