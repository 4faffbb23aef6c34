using System.DirectoryServices;
using System;
using System.Data;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
    /// <summary>
    /// Classe com informações e métodos de busca de grupos no AD.
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Atributo da mensagem de erro da classe.
        /// </summary>
        private string _msgError;

        /// <summary>
        /// Inteiro que indica o tipo de acesso: 1 = LDAP, 2 = WinNT.
        /// </summary>
        private int _accessProvider;

        /// <summary>
        /// Path do AD.
        /// </summary>
        private string _directoryPath;

        /// <summary>
        /// Dataset de grupos.
        /// </summary>
        private DataSet _dsGroups;

        /// <summary>
        /// Gerenciador da seleção dos parâmetros a serem importados.
        /// </summary>
        private Manager _objMgr;

        /// <summary>
        /// Construtor default da classe.
        /// </summary>
        /// <param name="objMgr">Gerente da classe.</param>
        public Group(Manager objMgr)
        {
            _objMgr = objMgr;
            _dsGroups = new DataSet();
        }

        /// <summary>
        /// Retorna a mensagem de erro do grupo.
        /// </summary>
        public string MsgError
        {
            get { return _msgError; }
        }

        /// <summary>
        /// Retorna o dataset de grupos.
        /// </summary>
        public DataSet DSGroups
        {
            get { return _dsGroups; }
        }

        /// <summary>
        /// Retorna os grupos do AD.
        /// </summary>
        /// <returns>Verdadeiro se os grupos foram carregados.</returns>
        public bool GetInfoADByGroup()
        {
            DataTable dtGroups = new DataTable("Grupos");
            dtGroups.Columns.Add("Name", typeof (System.String));
            dtGroups.Columns.Add("Path", typeof (System.String));

            DataRow drVar;

            // Provider 1 searches LDAP, provider 2 lists WinNT children; any other value returns
            // false without a message.
            if (_objMgr.ADAccessProvider == 1)
            {
                try
                {
                    DirectorySearcher captureSearch;
                    captureSearch = new DirectorySearcher(new DirectoryEntry("LDAP://" + _objMgr.ADServerAddress,
                                                                             _objMgr.ADUsername, _objMgr.ADPassword));
                    captureSearch.PropertiesToLoad.Add("name");
                    captureSearch.PropertiesToLoad.Add("objectcategory");
                    captureSearch.Filter = ("(& (objectclass=Group)(objectcategory=Group))");
                    captureSearch.SearchScope = SearchScope.Subtree;
                    SearchResultCollection captureRescSco = captureSearch.FindAll();

                    foreach (SearchResult captureReg in captureRescSco)
                    {
                        // The filter already limits results to groups, so this check only repeats
                        // it on the distinguished name.
                        if (captureReg.Properties["objectcategory"][0].ToString().IndexOf("CN=Group", 0) >= 0)
                        {
                            drVar = dtGroups.NewRow();
                            drVar["Name"] = captureReg.Properties["name"][0];
                            drVar["Path"] = captureReg.Path;
                            dtGroups.Rows.Add(drVar);
                        }
                    }
                    // Every successful call replaces the "Grupos" table in the same DataSet, so a
                    // second call reloads the groups.
                    if (_dsGroups.Tables.Contains(dtGroups.TableName))
                        _dsGroups.Tables.Remove(dtGroups.TableName);
                    _dsGroups.Tables.Add(dtGroups);
                }
                catch (Exception ex)
                {
                    _msgError = ex.Message;
                    return false;
                }
            }
            else if (_objMgr.ADAccessProvider == 2)
            {
                try
                {
                    DirectoryEntry entry = new DirectoryEntry("WinNT://" + _objMgr.ADServerAddress, _objMgr.ADUsername,
                                                              _objMgr.ADPassword);

                    // The WinNT provider has no search, so the container's children are walked and
                    // only groups are kept.
                    foreach (DirectoryEntry childEntry in entry.Children)
                    {
                        switch (childEntry.SchemaClassName.ToLower())
                        {
                            case "group":
                                drVar = dtGroups.NewRow();
                                drVar["Name"] = childEntry.Name;
                                drVar["Path"] = childEntry.Path;
                                dtGroups.Rows.Add(drVar);
                                break;
                        }
                    }
                    if (_dsGroups.Tables.Contains(dtGroups.TableName))
                        _dsGroups.Tables.Remove(dtGroups.TableName);
                    _dsGroups.Tables.Add(dtGroups);
                }
                catch (Exception ex)
                {
                    _msgError = ex.Message;
                    return false;
                }
            }
            else return false;

            return true;
        }
    }
}
