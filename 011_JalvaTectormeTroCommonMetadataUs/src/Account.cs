/*
 * Holds an account's name, code and optional parent account under short JSON names, so a chain of
 * parents is written as nested account objects.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public class Account
    {
        private string _name;
        private string _code;
        private Account _parentAccount;
        
        [JsonProperty("accName")]
        public string Name { get { return _name; } set { _name = value; } }
        [JsonProperty("accCode")]
        public string Code { get { return _code; } set { _code = value; } }
        [JsonProperty("parentAcc")]
        public Account ParentAccount { get { return _parentAccount; } set { _parentAccount = value; } }

        /// <summary>
        /// Name starts empty, and Code and the parent start null; a null parent ends the chain.
        /// </summary>
        public Account()
        {
            _name = string.Empty;
            _code = null;
            _parentAccount = null;
        }
    }
}
