/*
 * Stores and reads named HTTP user name and password pairs in the HttpCredentials table. Passwords
 * are encrypted with JalvaTec.Core.Security.Cryptography under one fixed key before they are
 * written or compared. ProcessReader and ProcessReaderAll decrypt them when rows are read, so
 * callers get plain-text passwords. Lookups work by ID, by name, or by user name plus password.
 * InUse checks whether a printer device that is not removed still refers to a credential. Errors
 * are rethrown with a localized message prefix.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class HttpCredentialsDB : DB
    {
        #region metodos publicos
        internal int Insert(HttpCredential httpCredential)
        {
            StringBuilder strQuery = new StringBuilder();

            strQuery.Append("Insert Into HttpCredentials ");
            strQuery.Append("(UserName,");
            strQuery.Append("Password, ");
            strQuery.Append("HttpCredentialName) ");
            strQuery.Append("Values('" + httpCredential.UserName.Replace("'", "''") + "', ");
            // The stored password is the ciphertext from Encrypt with the fixed key. Every reader
            // and the user-and-password lookup rely on that same key.
            strQuery.Append("'" + JalvaTec.Core.Security.Cryptography.Encrypt("CRYPTO_KEY_PLACEHOLDER", httpCredential.Password) + "', ");
            strQuery.Append("'" + httpCredential.Name.Replace("'", "''") + "')");

            try
            {
                _provider.Connection.Open();
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery.ToString());
                object objId = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [HttpCredentials]");
                _provider.Connection.Close();

                if (objId != null)
                    return Convert.ToInt32(objId);

                // This message is a literal text, not a resource key, and the catch below wraps it
                // again.
                throw new Exception("ReturnObjectIsNull");
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertingHttpCredentialObjectinDb") + ex.Message);
            }
            finally
            {
                strQuery = null;

                // Closes a connection left open by a failure, so later calls on this instance can
                // open it again.
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }

        }

        /// <summary>
        /// Overwrites the user name, encrypted password and name of the row whose HttpCredentialID
        /// equals httpCredential.Id. The affected-row count is not checked.
        /// </summary>
        internal void Update(HttpCredential httpCredential)
        {
            StringBuilder strQuery = new StringBuilder();

            strQuery.Append("Update HttpCredentials Set ");
            strQuery.Append("UserName = '" + httpCredential.UserName.Replace("'", "''") + "', ");
            strQuery.Append("Password = '" + JalvaTec.Core.Security.Cryptography.Encrypt("CRYPTO_KEY_PLACEHOLDER", httpCredential.Password) + "', ");
            strQuery.Append("HttpCredentialName = '" + httpCredential.Name.Replace("'", "''") + "' ");
            strQuery.Append("Where HttpCredentialID = " + httpCredential.Id.ToString());

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertingHttpCredentialObjectinDb") + ex.Message);
            }
            finally
            {
                strQuery = null;
            }
        }

        /// <summary>
        /// Returns the credential with this ID, or null when none exists.
        /// </summary>
        internal HttpCredential Retrive(int id)
        {
            IDataReader reader = null;

            try
            {
                string strQuery = "SELECT * FROM HttpCredentials WHERE HttpCredentialID = " + id.ToString();
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorHttpCredentiaSearchDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Removes every credential. InUse is not consulted, so rows that printer devices still
        /// refer to are deleted too.
        /// </summary>
        internal void DeleteAll()
        {
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "DELETE FROM HttpCredentials");
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorDeletingHttpCredentialObject") + ex.Message);
            }
        }

        /// <summary>
        /// Looks up a credential by HttpCredentialName with quotes doubled. If several rows share
        /// the name, only the first returned row is used, and no match gives null.
        /// </summary>
        internal HttpCredential Retrive(string name)
        {
            IDataReader reader = null;

            try
            {
                name = name.Replace("'", "''");

                string strQuery = "SELECT * FROM HttpCredentials WHERE HttpCredentialName = '" + name + "'";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorHttpCredentiaSearchDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Finds a credential by encrypting the given password with the same fixed key and
        /// comparing ciphertexts. This match works only if Encrypt returns the same output for the
        /// same input on every call.
        /// </summary>
        internal HttpCredential Retrive(string httpUsername, string httpPassword)
        {
            IDataReader reader = null;

            try
            {
                httpUsername = httpUsername.Replace("'", "''");
                httpPassword = JalvaTec.Core.Security.Cryptography.Encrypt("CRYPTO_KEY_PLACEHOLDER", httpPassword);
                // Quotes in the ciphertext are doubled after encryption, so the literal matches
                // the encrypted text exactly as it was produced.
                httpPassword = httpPassword.Replace("'", "''");

                string strQuery = "SELECT * FROM HttpCredentials WHERE UserName = '" + httpUsername + "' AND Password = '" + httpPassword + "'";
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorHttpCredentiaSearchDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Maps the first row to a credential with its password decrypted, and returns null when
        /// the reader is empty.
        /// </summary>
        private static HttpCredential ProcessReader(IDataReader reader)
        {
            if (reader.Read())
            {
                HttpCredential httpCredential = new HttpCredential();

                httpCredential.UserName = Convert.ToString(reader["UserName"]);
                httpCredential.Password = JalvaTec.Core.Security.Cryptography.Decrypt("CRYPTO_KEY_PLACEHOLDER", Convert.ToString(reader["Password"]));
                httpCredential.Name = Convert.ToString(reader["HttpCredentialName"]);
                httpCredential.Id = Convert.ToInt32(reader["HttpCredentialID"]);

                return httpCredential;
            }

            return null;
        }

        internal List<HttpCredential> RetriveAll()
        {
            IDataReader reader = null;

            try
            {
                string strQuery = "SELECT * FROM HttpCredentials";
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);

                return ProcessReaderAll(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorHttpCredentiaSearchDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Uses the same mapping as ProcessReader for every row. An empty table gives an empty
        /// list.
        /// </summary>
        private static List<HttpCredential> ProcessReaderAll(IDataReader reader)
        {
            List<HttpCredential> lstObjHttpCredential = new List<HttpCredential>();
            while (reader.Read())
            {
                HttpCredential httpCredential = new HttpCredential();

                httpCredential.UserName = Convert.ToString(reader["UserName"]);
                httpCredential.Password = JalvaTec.Core.Security.Cryptography.Decrypt("CRYPTO_KEY_PLACEHOLDER", Convert.ToString(reader["Password"]));
                httpCredential.Name = Convert.ToString(reader["HttpCredentialName"]);
                httpCredential.Id = Convert.ToInt32(reader["HttpCredentialID"]);

                lstObjHttpCredential.Add(httpCredential);
            }

            return lstObjHttpCredential;

        }

        /// <summary>
        /// Deletes one credential by ID without calling InUse.
        /// </summary>
        internal void Delete(int id)
        {
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "DELETE FROM HttpCredentials WHERE HttpCredentialID = " + id.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorDeletingHttpCredentialObject") + ex.Message);
            }
        }

        /// <summary>
        /// Returns true when at least one PrintersDevices row with IsRemoved = 0 refers to this
        /// credential ID, and false otherwise.
        /// </summary>
        internal bool InUse(int id)
        {
            IDataReader reader = null;

            try
            {
                string strQuery = "SELECT [HttpCredentialID] FROM [PrintersDevices] WHERE [HttpCredentialID] = " + id.ToString() + "AND IsRemoved = 0";
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);

                if (reader.Read())
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingSnmpEntryDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        #endregion
    }
}
