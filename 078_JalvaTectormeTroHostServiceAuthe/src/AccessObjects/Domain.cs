using System;

namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects
{
    /// <summary>
    /// Plain data holder for a domain. The setters do no validation and accept any value, including
    /// null.
    /// </summary>
    public class Domain
    {
        private Int32 _domainID;
        private String _name;
        private Boolean _isLocal;
        private Boolean _useLDAP;
        private Boolean _useWinNT;
        /// <summary>
        /// Indica se a integração com o Active Directory deve utilizar o IddressName do domínio ou buscar pelos parâmetros do registro do windows.
        /// </summary>
        private Boolean _addressName;
        private String _DomainAddressServer;

        public Int32 DomainID
        {
            get { return _domainID; }
            set { _domainID = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Boolean IsLocal
        {
            get { return _isLocal; }
            set { _isLocal = value; }
        }

        public Boolean UseLDAP
        {
            get { return _useLDAP; }
            set { _useLDAP = value; }
        }

        public Boolean UseWinNT
        {
            get { return _useWinNT; }
            set { _useWinNT = value; }
        }

        /// <summary>
        /// AddressName is a flag, not a name: it chooses between the domain's address name and the
        /// Windows registry parameters, as the field comment states.
        /// </summary>
        public Boolean AddressName
        {
            get { return this._addressName; }
            set { this._addressName = value; }
        }

        /// <summary>
        /// Nome do Servidor utilizado para representar um Dominio Integrado em o Endereco de IP não é conhecido ou informado.
        /// </summary>
        public String DomainAddressServer
        {
            get { return this._DomainAddressServer; }
            set { this._DomainAddressServer = value; }
        }
    }
}
