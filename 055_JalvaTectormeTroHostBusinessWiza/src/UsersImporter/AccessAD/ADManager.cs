using System;
using System.DirectoryServices;
using System.Data;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
	/// <summary>
	/// Classe gerenciador da base de dados com informações AD.
	/// </summary>   
	public class ADManager
	{
		#region Atributos

		/// <summary>
		/// _DomainIP
		/// </summary>
		private string _DomainIP;

		/// <summary>
		/// _DomainName
		/// </summary>
		private string _DomainName;

		/// <summary>
		/// _AccessLogon
		/// </summary>
		private string _AccessLogon;

		/// <summary>
		/// _AccessPassword
		/// </summary>
		private string _AccessPassword;

		/// <summary>
		/// _Provider
		/// </summary>
		private DomainProviders _Provider;

		/// <summary>
		/// Objeto de acesso ADSI.
		/// </summary>
		private ADSIAccess adsiObject;

		#endregion Atributos

		#region Constructors

		/// <summary>
		/// Construtor.
		/// </summary>
		/// <param name="domainName">Nome do Dominio.</param>
		/// <param name="domainIP">Endereço IP do Dominio.</param>
		/// <param name="domainProvider">Provider do Dominio.</param>
		/// <param name="domainUser">Usuario do Dominio.</param>
		/// <param name="domainPassword">Senha do Dominio</param>
        public ADManager(string domainName, string domainIP, DomainProviders domainProvider, string domainUser, string domainPassword)
		{
            // The constructor stores every setting before calling TestConnection, because ADSPath
            // and the connection test read these fields.
            this._DomainName = domainName;
            this._DomainIP = domainIP;
            this._Provider = domainProvider;
            _AccessLogon = domainUser;
            _AccessPassword = domainPassword;

			this.adsiObject = new ADSIAccess();

			// Construction fails with an exception when the domain cannot be bound, so an instance
			// always exists only after a successful bind.
			if( !TestConnection() )
			{
				throw new Exception(ResourceHelper.GetString("ConnectionWhitDomainFailed"));
			}
		}

		#endregion Constructors

		#region Propriedades

		/// <summary>
		/// Retorna o nome do dominio.
		/// </summary>
		public string DomainName
		{
			get{return _DomainName;}
		}

		/// <summary>
		/// Retorna o tipo de provedor de acesso ao dominio.
		/// </summary>
		public DomainProviders Provider
		{
			get{return _Provider;}
		}

		#endregion Propriedades

		#region Methods

		/// <summary>
		/// Retorna as OUs dos Dominios.
		/// </summary>
		/// <param name="path">Caminho Server Dominio.</param>
		/// <returns>DataSet1 Com as informações AD.</returns>
		public DataSet RetrieveObjects(String path)
		{
			// An empty path means the domain root; only the exact empty string is treated this
			// way, not whitespace.
			if(path == "")
			{
				path = ADSPath();
			}

			// Any provider other than LDAP lists accounts and groups from the root instead of
			// organisational units.
			if(_Provider != DomainProviders.LDAP)
			{
				return adsiObject.RetrieveAccounts(path, _DomainName, _AccessLogon, _AccessPassword, "", -1, true, false);
			}

            return adsiObject.RetrieveObjects(path, _AccessLogon, _AccessPassword, false);
		}

		/// <summary>
		/// Retorna os usuarios do dominio.
		/// </summary>
		/// <param name="logonSearchCondition">Condição de busca pelo AD</param>
		/// <param name="fullNameSearchCondition">Condição de busca pelo FullName</param>
		/// <returns>DataSet1 Com as informações AD.</returns>
		public DataSet RetrieveAllAccounts(string logonSearchCondition, string fullNameSearchCondition)
		{
			// fullNameSearchCondition is not passed on; only the logon condition filters the
			// search, and groups are left out.
			return this.adsiObject.RetrieveAccounts(ADSPath(),_DomainName,_AccessLogon,_AccessPassword,logonSearchCondition,-1,false,true);
		}

		/// <summary>
		/// Método para verificar se a conexão com o dominio é esteve.
		/// </summary>
		/// <returns>Resultado da conexão.</returns>
		private bool TestConnection()
		{
			try
			{
                // Reading entry.Name below forces the bind, so bad credentials or an unreachable
                // host surface here and are turned into false.
                DirectoryEntry entry = new DirectoryEntry(ADSPath(),_DomainName + "\\" + _AccessLogon,_AccessPassword);

				// With no domain name given, it is taken from the bound entry, e.g. "DC=corp"
				// becomes "CORP".
				if(_DomainName == "")
				{
					_DomainName = entry.Name.Replace("DC=","").ToUpper();
				}
                else
                {
                    // Reading Name only forces the bind; the value is not used.
                    string name = entry.Name;
                }

				return true;
			}
			catch
			{				
				return false;
			}
		}

		/// <summary>
		/// Retorna as contas do objeto informado.
		/// </summary>
		/// <param name="objectParent">Referencia do Objeto pai.</param>
		/// <returns>DataSet1 Com as informações AD.</returns>
		public DataSet RetrieveAccounts(String objectParent)
		{
			// Under LDAP a blank or whitespace-only parent falls back to the domain root; other
			// providers read the group members of objectParent.
			if(_Provider == DomainProviders.LDAP)
			{
				if(objectParent.Trim()=="")
				{
					objectParent = ADSPath();
				}

				return this.adsiObject.RetrieveAccounts(objectParent,_DomainName,_AccessLogon,_AccessPassword,"",-1,false,true);
			}
			else
			{
				return this.adsiObject.RetrieveMembersUsers(objectParent);
			}
		}

		/// <summary>
		/// Retorna o path do AD.
		/// </summary>
		/// <returns>Path do AD.</returns>
		private string ADSPath()
		{
			switch(this._Provider)
			{
				case DomainProviders.WinNT:              
					return "WinNT://"+this._DomainIP;
				case DomainProviders.LDAP:                 
					if(this._DomainIP == "")
					{
						return "LDAP://DC=" + this._DomainName + ",DC=local";
					}
					else
					{
						return "LDAP://"+this._DomainIP;
					}
				// An unknown provider yields an empty path, which later binds will reject.
				default:
					return "";
			}
		}

		#endregion Methods
	}
}
