/*
 * Describes one authentication domain: its IDs, name, server address, which directory mechanisms
 * (LDAP, OpenLDAP, WinNT) it uses, and the LDAP port, SSL and certificate settings. Every member
 * is a plain field-backed property except IsLocal, whose getter compares the stored name against a
 * reserved constant and reports true for that name whatever flag was stored.
 */
using System;

using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents Domain
    /// </summary>
    public class Domain
    {
        /// <summary>
        /// Reserved domain name that the IsLocal getter treats as local; the match ignores case and
        /// uses invariant culture rules.
        /// </summary>
        private const string TORMETRO_DOMAIN_NAME = "tormeTro";

        #region Properties

        private int _domainID;
        /// <summary>
        /// Second integer ID kept beside DomainID; the class neither sets nor compares the two, so
        /// any relation between them comes from the caller.
        /// </summary>
        private int _localDomainId;
        private string _name;
        private bool _isLocal;
        private bool _useLDAP;
        private bool _useOpenLDAP;
        private bool _useWinNT;
        private string _addressName;
        private bool _ldapUseSSL;
        private bool _ldapCheckCertificate;
        /// <summary>
        /// LDAP port number; it starts at zero and nothing here checks its range, so callers must
        /// supply a valid port before use.
        /// </summary>
        private int _ldapPort;

        #endregion

        #region Public Properties

        public bool LdapCheckCertificate
        {
            get { return _ldapCheckCertificate; }
            set { _ldapCheckCertificate = value; }
        }

        public bool UseOpenLDAP
        {
            get { return _useOpenLDAP; }
            set { _useOpenLDAP = value; }
        }

        public int LdapPort
        {
            get { return _ldapPort; }
            set { _ldapPort = value; }
        }

        public bool LdapUseSSL
        {
            get { return _ldapUseSSL; }
            set { _ldapUseSSL = value; }
        }

        /// <summary>
        /// DomainID property identification.
        /// </summary>
        public int DomainID
        {
            get { return _domainID; }
            set { _domainID = value; }
        }

        public int LocalDomainID
        {
            get { return _localDomainId; }
            set { _localDomainId = value; }
        }

        /// <summary>
        /// Domain Name Property
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// IsLocal Property
        /// </summary>
        public bool IsLocal
        {
            get
            {
                // The name match overrides the stored flag, so for an "TORMETRO" name the getter
                // returns true even after IsLocal is set to false.
                if (string.Equals(this._name, TORMETRO_DOMAIN_NAME, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                else
                {
                    // Reached only when the name differs from the reserved constant, including
                    // when _name is null, since string.Equals returns false for a null argument; a
                    // nameless domain therefore reports whatever was last stored, false by
                    // default.
                    return _isLocal;
                }
            }
            set
            {
                _isLocal = value;
            }
        }

        /// <summary>
        /// AddressName property.
        /// </summary>
        public string AddressName
        {
            get
            {
                return _addressName;
            }
            set
            {
                _addressName = value;
            }
        }

        /// <summary>
        /// UseLDAP Property
        /// </summary>
        public bool UseLDAP
        {
            get { return _useLDAP; }
            set { _useLDAP = value; }
        }

        /// <summary>
        /// UseWinNT Property
        /// </summary>
        public bool UseWinNT
        {
            get { return _useWinNT; }
            set { _useWinNT = value; }
        }
        #endregion

        #region Constructors

        public Domain()
            : base()
        {
        }

        #endregion
    }
}
