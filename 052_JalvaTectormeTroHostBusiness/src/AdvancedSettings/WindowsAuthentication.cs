/*
 * Stores and reads the settings for reaching networked computers (an on/off flag, login, domain
 * and password) as named text parameters through ParametersDB, and builds a NetworkCredential from
 * them. Every get and set opens a new ParametersDB, so nothing is cached and each read returns the
 * value stored at that moment. Each setter inserts the parameter when Retrieve returns null and
 * updates it otherwise. The password is encrypted before it is stored and decrypted when read,
 * with the same key string both ways. NetworkCredentials combines the other properties and returns
 * null while the flag is off.
 */
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System.Net;
using JalvaTec.Core.Security;
namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Controla os parãmetros para acesso aos computadores na rede
    /// </summary>
    public class WindowsAuthentication
    {
        /// <summary>
        /// Especifica se o uso da autenticação por usuário e senha estão ativadas
        /// </summary>
        public static bool IsUseWindowsAuthentication
        {
            get 
            { 
                ParametersDB _paramDB = new ParametersDB();
                string zoom = _paramDB.Retrieve("IsUseWindowsAuthentication");

                bool isUseWindowsAutentication = false;

                // TryParse leaves the result false when the stored text is null or cannot be
                // parsed, so a missing parameter means off. The setter writes value.ToString(),
                // which is "True" or "False", and TryParse reads that back, so the value
                // round-trips.
                bool.TryParse(zoom, out isUseWindowsAutentication);

                return isUseWindowsAutentication;
            }

            set
            {
                ParametersDB _paramDB = new ParametersDB();

                // A null from Retrieve is taken to mean the parameter row does not exist yet. The
                // first set therefore inserts it, and later sets update the same name.
                if (_paramDB.Retrieve("IsUseWindowsAuthentication") == null)
                    _paramDB.Insert("IsUseWindowsAuthentication", value.ToString());
                else
                    _paramDB.Update("IsUseWindowsAuthentication", value.ToString());
                
            }
        }

        /// <summary>
        /// Usuário para acesso no computador na rede
        /// </summary>
        public static string LoginWindowsAuthentication
        {
            get
            {
                ParametersDB _paramDB = new ParametersDB();
                string zoom = _paramDB.Retrieve("LoginWindowsAuthentication"); 

                // A missing login comes back as an empty string, not null.
                if(zoom == null)
                    return string.Empty;

                return zoom;
            }
            set
            {
                ParametersDB _paramDB = new ParametersDB();

                if (_paramDB.Retrieve("LoginWindowsAuthentication") == null)
                    _paramDB.Insert("LoginWindowsAuthentication", value.ToString());
                else
                    _paramDB.Update("LoginWindowsAuthentication", value.ToString());
            }
        }

        /// <summary>
        /// Dominio para acesso no computador na rede
        /// </summary>
        public static string DomainWindowsAuthentication
        {
            get
            {
                ParametersDB _paramDB = new ParametersDB();
                string zoom = _paramDB.Retrieve("DomainWindowsAuthentication");

                if (zoom == null)
                    return string.Empty;

                return zoom;
            }
            set
            {
                ParametersDB _paramDB = new ParametersDB();

                if (_paramDB.Retrieve("DomainWindowsAuthentication") == null)
                    _paramDB.Insert("DomainWindowsAuthentication", value.ToString());
                else
                    _paramDB.Update("DomainWindowsAuthentication", value.ToString());
            }
        }

        /// <summary>
        /// Senha para acesso no computador na rede
        /// </summary>
        public static string PasswordWindowsAuthentication
        {
            get
            {
                ParametersDB _paramDB = new ParametersDB();
                string zoom = _paramDB.Retrieve("PasswordWindowsAuthentication");

                // When no password is stored, an empty string is returned without calling Decrypt.
                if (zoom == null)
                    return string.Empty;

                return Cryptography.Decrypt("<encryption-key>", zoom);
            }
            set
            {
                ParametersDB _paramDB = new ParametersDB();

                // Both the insert and update paths store the encrypted text, so the getter's
                // Decrypt with the same key string can read either one.
                if (_paramDB.Retrieve("PasswordWindowsAuthentication") == null)
                    _paramDB.Insert("PasswordWindowsAuthentication", Cryptography.Encrypt("<encryption-key>", value.ToString()));
                else
                    _paramDB.Update("PasswordWindowsAuthentication", Cryptography.Encrypt("<encryption-key>", value.ToString()));
            }
        }

        /// <summary>
        /// Retorna as credenciais de acesso ao computador da rede
        /// </summary>
        public static NetworkCredential NetworkCredentials
        {
            get
            {
                // Each of the four properties read here queries ParametersDB separately. The
                // credential is built as login, password, domain, in that order.
                if (IsUseWindowsAuthentication)
                {
                    return new NetworkCredential(LoginWindowsAuthentication, PasswordWindowsAuthentication, DomainWindowsAuthentication);
                }
                else
                    return null;
            }
        }
    }
}
