/*
 * Stores the rules that mark printers for discarding in the DiscardRules table, each as a text
 * value tagged with a DiscardRuleType. Values are upper-cased both on insert and in the delete
 * filters, so stored rules and delete requests are compared in upper case. The typed readers and
 * deleters filter on the enum's integer value. Unlike the counter classes, each failure here is
 * rethrown with the original exception kept as InnerException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class DiscardRuleDB : DB
    {
        /// <summary>
        /// Returns every rule of every type, and an empty table gives an empty list. The query
        /// selects all columns, but only DiscardRuleValue and DiscardRuleType are read, by name.
        /// </summary>
        internal List<DiscardRule> RetrieveAll()
        {
            IDataReader reader = null;

            try
            {
                string commandText = @"SELECT * FROM [DiscardRules]";
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, commandText);

                List<DiscardRule> list = new List<DiscardRule>();
                while (reader.Read())
                {
                    DiscardRule discardRule = new DiscardRule();
                    discardRule.DiscardRuleValue = Convert.ToString(reader["DiscardRuleValue"]);
                    // The stored integer is cast to DiscardRuleType without checking that it names
                    // a defined member. An unknown number produces an unnamed enum value rather
                    // than an error.
                    discardRule.DiscardRuleType = (DiscardRuleType)Convert.ToInt32(reader["DiscardRuleType"]);

                    list.Add(discardRule);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar regras de descarte de impressoras: " + ex.Message, ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Returns only the values of serial-number rules, in the order the reader yields them, as
        /// plain strings without their type.
        /// </summary>
        internal List<String> RetrieveAllSerialNumberDiscardRuleValues()
        {
            IDataReader reader = null;

            try
            {
                string commandText = String.Format(@"SELECT * FROM [DiscardRules] WHERE [DiscardRuleType]={0}", (int)DiscardRuleType.SerialNumber);
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, commandText);

                List<String> discardRuleValues = new List<String>();
                while (reader.Read())
                {
                    discardRuleValues.Add(Convert.ToString(reader["DiscardRuleValue"]));
                }
                return discardRuleValues;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar regras de seriais para descarte de impressoras: " + ex.Message, ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Works the same as the serial-number reader but keeps only network-address rules.
        /// </summary>
        internal List<String> RetrieveAllNetworkAddressDiscardRuleValues()
        {
            IDataReader reader = null;

            try
            {
                string commandText = String.Format(@"SELECT * FROM [DiscardRules] WHERE [DiscardRuleType]={0}", (int)DiscardRuleType.NetworkAddress);
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, commandText);

                List<String> discardRuleValues = new List<String>();
                while (reader.Read())
                {
                    discardRuleValues.Add(Convert.ToString(reader["DiscardRuleValue"]));
                }
                return discardRuleValues;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar regras de endereços de rede para descarte de impressoras: " + ex.Message, ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Removes all rules of every type in one statement.
        /// </summary>
        internal void DeleteAll()
        {
            try
            {
                string commandText = @"DELETE FROM [DiscardRules]";
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao limpar lista de configurações de regras para descarte: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The value is upper-cased and each single quote is doubled so the text stays inside the
        /// SQL string literal. For example, ab'c is stored as AB'C and sent as 'AB''C'. The command
        /// is built before the try, so a null DiscardRuleValue throws NullReferenceException
        /// without the wrapper message.
        /// </summary>
        internal void Insert(DiscardRule discardRule)
        {
            string commandText =
                String.Format(@"INSERT INTO [DiscardRules] ([DiscardRuleValue], [DiscardRuleType]) VALUES('{0}', {1})",
                discardRule.DiscardRuleValue.ToUpper().Replace("'", "''"), (int)discardRule.DiscardRuleType);
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Erro ao inserir regra de descarte do tipo \"{0}\" com valor \"{1}\": {2}",
                    discardRule.DiscardRuleType.ToString(), discardRule.DiscardRuleValue, ex.Message), ex);
            }
            finally
            {
                commandText = null;

                // Closes the connection if it is open after the insert, although this method does
                // not open it.
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        internal void DeleteSerialNumberDiscardRules(List<string> serialNumbers)
        {
            // Returning early avoids sending an empty IN () list. A null list throws here, outside
            // the try, so it is not wrapped.
            if (serialNumbers.Count == 0)
            {
                return;
            }

            try
            {
                StringBuilder commandText = new StringBuilder();
                commandText.AppendFormat(@"DELETE FROM [DiscardRules] WHERE [DiscardRuleType]={0} AND [DiscardRuleValue] IN (", (int)DiscardRuleType.SerialNumber);
                foreach (string serialNumber in serialNumbers)
                {
                    // Each value is upper-cased and quote-doubled exactly as Insert stores it, so
                    // the IN list matches the stored text. Every item is followed by a comma.
                    commandText.Append("'"+serialNumber.ToUpper().Replace("'", "''")+"',");
                }
                // Removes the comma left after the last item. For example, the list a1, b2
                // produces IN ('A1','B2').
                commandText.Remove(commandText.Length - 1, 1);
                commandText.Append(")");

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao remover lista de serial numbers para descarte: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Mirrors DeleteSerialNumberDiscardRules, with the same empty-list return, upper-casing
        /// and quoting, but limited to network-address rules.
        /// </summary>
        internal void DeleteNetworkAddressDiscardRules(List<string> networkAddresses)
        {
            if (networkAddresses.Count == 0)
            {
                return;
            }

            try
            {
                StringBuilder commandText = new StringBuilder();
                commandText.AppendFormat(@"DELETE FROM [DiscardRules] WHERE [DiscardRuleType]={0} AND [DiscardRuleValue] IN (", (int)DiscardRuleType.NetworkAddress);
                foreach (string networkAddress in networkAddresses)
                {
                    commandText.Append("'" + networkAddress.ToUpper().Replace("'", "''") + "',");
                }
                commandText.Remove(commandText.Length - 1, 1);
                commandText.Append(")");

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao remover lista de endereços de rede para descarte: " + ex.Message, ex);
            }
        }
    }
}
