/*
 * Reads directory objects through System.DirectoryServices and returns them as DataSets whose
 * tables are built row by row from search results or child entries. RetrieveObjects lists
 * organizational units. RetrieveAccounts either enumerates a WinNT container or runs an LDAP
 * subtree search, and for each non-group LDAP hit it calls ReturnUser for a second search that
 * yields the logon name. RetrieveMembersUsers asks a WinNT group for its members. Values placed
 * into LDAP filters go through EscapeLdapFilterValue first, and the class keeps no state, so every
 * call binds with the path and credentials it is given.
 */
using System;
using System.Data;
using System.DirectoryServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
	/// <summary>
	/// Classe responsavel por fazer o acess ADSI.
	/// </summary>
	public class ADSIAccess
	{			
		/// <summary>
		/// Método que faz a busca de OUs no active diretory.
		/// </summary>
		/// <param name="stringPath">Path ADSI</param>
		/// <param name="userName">Username ADSI</param>
		/// <param name="password">Password ADSI</param>
		/// <param name="subTree">Indica se a busca inclui toda a subárvore.</param>
		/// <returns>DataSet1 com o result da busca.</returns>
		public System.Data.DataSet RetrieveObjects(string stringPath, string userName, string password, bool subTree)
		{
			DirectorySearcher captureSearch;

            captureSearch = new DirectorySearcher(new DirectoryEntry(stringPath, userName, password));

			//Pedindo para trazer o nome da OU e o caminho.
			captureSearch.PropertiesToLoad.Add("name");
			captureSearch.PropertiesToLoad.Add("path");

			//Montando o filtro do DirectorySearcher.
			captureSearch.Filter = "(&(name=*)(objectCategory=Organizationalunit))";

			// With subTree false only the OUs directly under stringPath are returned, so a caller
			// drills down one level at a time by passing a returned Path back in;
			// ADManager.RetrieveObjects always passes false.
			if(subTree)
			{
				captureSearch.SearchScope = SearchScope.Subtree;
			}
			else
			{
				captureSearch.SearchScope = SearchScope.OneLevel;
			}

			SearchResultCollection CaptureRescScoID = captureSearch.FindAll();

			System.Data.DataTable OUTable = new System.Data.DataTable("OUs");
			OUTable.Columns.Add("Name",typeof(string));
			OUTable.Columns.Add("Path",typeof(string));
			System.Data.DataRow OURow;

			//Incremento do dataset
			foreach(SearchResult captureReg in CaptureRescScoID)
			{
				OURow = OUTable.NewRow();

				OURow["Name"] = captureReg.Properties["name"][0].ToString();
				// ADsPath is included in every SearchResult even though it was not requested, and
				// it is the full provider path of the OU, so it can be used directly as a new
				// search root.
				OURow["Path"] = captureReg.Properties["adspath"][0].ToString();

				OUTable.Rows.Add(OURow);
			}

			CaptureRescScoID.Dispose();
			// SearchRoot is disposed here because the DirectoryEntry was created inline in the
			// searcher's constructor and nothing else holds a reference to it.
			captureSearch.SearchRoot.Dispose();
			captureSearch.Dispose();

			System.Data.DataSet AccountsInfo = new System.Data.DataSet();
			AccountsInfo.Tables.Add(OUTable);

			return AccountsInfo;
		}
		
		/// <summary>
		/// Método que faz a busca de contas no active diretory.
		/// </summary>
		/// <param name="stringPath">Path ADSI</param>
		/// <param name="domainName">Nome do dominio.</param>
		/// <param name="userName">Username ADSI</param>
		/// <param name="password">Password ADSI</param>
		/// <param name="searchCondition">Condição de Search no AD.</param>
		/// <param name="maxResults">Maximo de resultados da busca no AD.</param>
		/// <param name="bringGroups">Indica se os grupos devem ser retornados.</param>
		/// <param name="bringUsers">Indica se os usuarios devem ser retornados.</param>
		/// <returns>DataSet1 com o result da busca.</returns>
		public System.Data.DataSet RetrieveAccounts(string stringPath, string domainName, string userName, string password, string searchCondition, int maxResults, bool bringGroups, bool bringUsers)
		{
			if (stringPath.IndexOf("WinNT")>=0) 
			{
				System.Data.DataTable ADTable = new System.Data.DataTable("Usuarios");
                ADTable.Columns.Add("Name", typeof(string));
                ADTable.Columns.Add("FullName", typeof(string));
				ADTable.Columns.Add("IsGroup",typeof(string));
				ADTable.Columns.Add("Path",typeof(string));

                DataRow row;
				DirectoryEntry entry;

                if (searchCondition.Trim() != "")
				{
					entry = new DirectoryEntry(stringPath + "/" + searchCondition, userName, password);
					// Reading SchemaClassName forces the bind, so a missing or unreachable object
					// throws here; the catch swallows it and an empty table is returned.
					try
					{
						switch(entry.SchemaClassName.ToLower())
						{
							case "user":
                                if (bringUsers)
                                {
                                    row = ADTable.NewRow();
                                    row["Name"] = entry.Name;
                                    row["FullName"] = Convert.ToString(entry.Properties["FullName"].Value);
                                    row["IsGroup"] = false;
                                    row["Path"] = entry.Path;
                                    ADTable.Rows.Add(row);
                                }
								break;
							case "group":
                                if (bringGroups)
                                {
                                    row = ADTable.NewRow();
                                    row["Name"] = entry.Name;
                                    row["FullName"] = Convert.ToString(entry.Properties["FullName"].Value);
                                    row["IsGroup"] = stringPath;
                                    row["Path"] = entry.Path;
                                    ADTable.Rows.Add(row);
                                }
								break;
						}
					}
					catch
					{
						//exceção para grupos desabilitados;	
					}

					return new System.Data.DataSet {Tables = {ADTable}};
				}

				entry = new DirectoryEntry(stringPath, userName, password);

				// Only direct children are read, and any schema class other than user or group,
				// such as a computer, matches no case and adds no row.
				foreach (DirectoryEntry childEntry in entry.Children)
				{
					switch(childEntry.SchemaClassName.ToLower())
					{
						case "user":
                            if (bringUsers)
                            {
                                row = ADTable.NewRow();
                                row["Name"] = childEntry.Name;
                                row["FullName"] = Convert.ToString(childEntry.Properties["FullName"].Value);
                                row["IsGroup"] = false;
                                row["Path"] = childEntry.Path;
                                ADTable.Rows.Add(row);
                            }
							break;
						case "group":
                            if (bringGroups)
                            {
                                row = ADTable.NewRow();
                                row["Name"] = childEntry.Name;
                                // WinNT groups get their short name as FullName instead of a
                                // FullName property.
                                row["FullName"] = childEntry.Name;
                                row["IsGroup"] = true;
                                row["Path"] = childEntry.Path;
                                ADTable.Rows.Add(row);
                            }
							break;
					}
				}

				return new System.Data.DataSet {Tables = {ADTable}};	
			}
			else
			{				
				DirectorySearcher captureSearch;

				captureSearch = new DirectorySearcher(new DirectoryEntry(stringPath,userName,password));
				captureSearch.PropertiesToLoad.Add("name");
				captureSearch.PropertiesToLoad.Add("objectcategory");

				// The default of -1 leaves SizeLimit untouched; a value of 0 sets the limit to 0,
				// which DirectorySearcher treats as no client-side limit.
				if(maxResults >= 0)
				{
					captureSearch.SizeLimit = maxResults;
				}

				if(searchCondition.Trim() != "")
				{
					string escapedCondition = EscapeLdapFilterValue(searchCondition);
					// Finds people whose samaccountname contains the condition or groups whose
					// name contains it; for input "a*b" the escaped value is "a\2ab", so the
					// asterisk is matched literally instead of acting as a wildcard.
					captureSearch.Filter = ("(| (& (objectCategory=Person)(samaccountname=*" + escapedCondition + "*) ) (& (objectCategory=Group) (name=*" + escapedCondition + "*) ) ) ");
				}
				else
				{
					// This is an OR of three terms: groups, any entry with objectclass=user, and
					// any entry with objectcategory=person; non-group hits are filtered again by
					// ReturnUser below.
					captureSearch.Filter = "(| (& (objectclass=Group)(objectcategory=Group)) (objectclass=user)(objectcategory=person))";
				}
							
				captureSearch.SearchScope = SearchScope.Subtree;

				SearchResultCollection CaptureRescScoID = captureSearch.FindAll();

				System.Data.DataTable ADTable = new System.Data.DataTable("Usuarios");
				ADTable.Columns.Add("Name",typeof(string));
				ADTable.Columns.Add("FullName",typeof(string));
				ADTable.Columns.Add("IsGroup",typeof(string));
				ADTable.Columns.Add("Path",typeof(string));
				

				//Incremento do dataset
				foreach(SearchResult captureReg in CaptureRescScoID)
				{
					// objectcategory holds a schema DN such as "CN=Group,CN=Schema,…", so an
					// ordinal substring test separates groups from everything else.
					if(captureReg.Properties["objectcategory"][0].ToString().IndexOf("CN=Group",0,StringComparison.Ordinal) >= 0)
					{
                        if (bringGroups)
                        {
                            System.Data.DataRow row = ADTable.NewRow();
                            row["Name"] = captureReg.Properties["name"][0];
                            row["FullName"] = captureReg.Properties["name"][0];
                            row["IsGroup"] = true;
                            // Path here is "DOMAIN\name", not the ADsPath returned by the search.
                            row["Path"] = domainName + "\\" + captureReg.Properties["name"][0];
                            ADTable.Rows.Add(row);
                        }
					}
                    else
                    {
                        if (bringUsers)
                        {
                            // Each user costs one more bind and search against the same root,
                            // looking the object up by its exact name to obtain samaccountname.
                            string[] userInfo = ReturnUser(stringPath, userName, password, captureReg.Properties["name"][0].ToString());
                            // Slot 0 stays null when the second search finds no user person with
                            // that name, so such hits produce no row.
                            if (userInfo[0] != null)
                            {
                                System.Data.DataRow row = ADTable.NewRow();
                                row["Name"] = userInfo[0];
                                row["FullName"] = "";
                                row["IsGroup"] = false;
                                row["Path"] = domainName + "\\" + userInfo[0];
                                ADTable.Rows.Add(row);
                            }
                        }
					}
				}
				CaptureRescScoID.Dispose();
				captureSearch.SearchRoot.Dispose();
				captureSearch.Dispose();
				return new System.Data.DataSet {Tables = {ADTable}};
			}
		}

		/// <summary>
		/// Método que faz a busca dos membros de um grupo.
		/// </summary>
		/// <param name="stringPath">Path ADSI do grupo.</param>
		/// <returns>DataSet1 com o result da busca.</returns>
		public System.Data.DataSet RetrieveMembersUsers(string stringPath)
		{
			System.Data.DataTable groupADTable = new System.Data.DataTable("Grupos");
			groupADTable.Columns.Add("Name",typeof(string));
			groupADTable.Columns.Add("FullName",typeof(string));
			groupADTable.Columns.Add("IsGroup",typeof(string));

			System.Data.DataRow groupRow;
			System.Data.DataSet AccountsInfo = new System.Data.DataSet();
			// The ",group" suffix is the WinNT provider's class hint for the bind; no credentials
			// are passed, so the entry binds with the current security context.
			DirectoryEntry group = new DirectoryEntry(stringPath + ",group");

            // Invoke calls the ADSI Members method, and each native member object it yields is
            // wrapped in a DirectoryEntry; every member gets IsGroup false and FullName is left
            // unset.
            foreach (var member in from object member in (System.Collections.IEnumerable)@group.Invoke("Members", null)
                                   select new DirectoryEntry(member))
            {
                groupRow = groupADTable.NewRow();
                groupRow["Name"] = member.Name;
                groupRow["IsGroup"] = false;
                groupADTable.Rows.Add(groupRow);
            }

		    AccountsInfo.Tables.Add(groupADTable);
            return AccountsInfo;
		}

        private string[] ReturnUser(string stringPath, string userName, string password, string name)
        {
            // Only index 0 is ever written, holding the samaccountname.
            string[] userInfo = new string[2];
            DirectorySearcher searchUser;

            searchUser = new DirectorySearcher(new DirectoryEntry(stringPath, userName, password));
            searchUser.PropertiesToLoad.Add("samaccountname");

           
            // The name is matched exactly and only the first hit is kept.
            searchUser.Filter = ("(&(name=" + EscapeLdapFilterValue(name) + ") (objectClass=User)(objectCategory=Person))");
            searchUser.SizeLimit = 1;

            SearchResultCollection userRS = searchUser.FindAll();

            //Incremento do dataset
            foreach (SearchResult userReg in userRS)
            {
                // With SizeLimit 1 this loop runs at most once.
                userInfo[0] = userReg.Properties["samaccountname"][0].ToString();
            }
            userRS.Dispose();
            searchUser.SearchRoot.Dispose();
            searchUser.Dispose();
            return userInfo;
        }

        /// <summary>
        /// Escapa os caracteres especiais de um valor usado em filtro LDAP.
        /// </summary>
        /// <param name="value">Valor a ser escapado.</param>
        /// <returns>Valor escapado.</returns>
        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty input come back unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder();
            foreach (char character in value)
            {
                // Each filter metacharacter is replaced by a backslash and its two-digit hex code,
                // so "(x)" becomes "\28x\29"; the backslash itself must be escaped so that an
                // input backslash is not read as the start of an escape.
                switch (character)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(character); break;
                }
            }
            return escaped.ToString();
        }
	}
}
