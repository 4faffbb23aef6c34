using System.Collections.Generic;
using System.DirectoryServices;
namespace JalvaTec.tormeTro.Host.Cache.ActiveDirectoryManager.ActiveDirectory;

/// <summary>
/// Instances returned by ActiveDirectoryManager.GetConection always hold a bound entry, so
/// GetDirectoryEntry on them is not null. Property lookups return an empty string or 0 instead of
/// null when the user or property is missing. User lists come back empty rather than null when
/// nothing matches.
/// </summary>
public interface IActiveDirectory
{
    /// <summary>
    /// Método que verifica a autenticação em um Servidor de Domínio
    /// </summary>
    /// <returns>Status de permissão de autenticação</returns>
    bool CanLogonInServer();

    /// <summary>
    /// Retorna todos os usuários do diretório ativo
    /// </summary>
    /// <returns>Lista com todos os usuários do diretório ativo</returns>
    List<UserProperties> GetAllUsersProperties();

    /// <summary>
    /// Retorna usuários de determinada(s) unidade(s) organizacional(is)
    /// </summary>
    /// <param name="pathsList">Lista com o(s) path(s) da(s) unidade(s) organizacional(is)</param>
    /// <returns>Lista de usuários encontrados na(s) unidade(s) organizacional(is) indicada(s)</returns>
    List<UserProperties> GetUsersPropertiesInUO(List<string> pathsList);

    /// <summary>
    /// Retorna uma propriedade String específica de um usuário
    /// </summary>
    /// <param name="propertie">Propriedade a ser procurado</param>
    /// <param name="name">Nome do usuário</param>
    /// <returns>Valor da propriedade procurada em string</returns>
    string GetStringValueByPropertie(string propertie, string name);

    /// <summary>
    /// Retorna uma propriedade inteira específica de um usuário
    /// </summary>
    /// <param name="propertie">Propriedade a ser procurado</param>
    /// <param name="name">Nome do usuário</param>
    /// <returns>Valor da propriedade procurada em int</returns>
    int GetIntValueByPropertie(string propertie, string name);

    /// <summary>
    /// Retorna o <see cref="DirectoryEntry"/> da instância atual, setada no contrutor desta classe
    /// </summary>
    DirectoryEntry GetDirectoryEntry();
}
