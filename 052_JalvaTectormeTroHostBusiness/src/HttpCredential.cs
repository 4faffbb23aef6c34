using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// A login for the printers' web pages (a row of HttpCredentials). Port is not stored: the
    /// monitor sets it from its HTTP port setting before reading a device. Two credentials are
    /// equal when they have the same Id.
    /// </summary>
    [Serializable]
    public class HttpCredential
    {
        public HttpCredential()
        {
            Name = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Port = 80;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Inserts a new credential (and takes its generated Id) or updates a stored one.
        /// </summary>
        public void Save()
        {
            HttpCredentialsDB httpCredentialsDB = new HttpCredentialsDB();

            if (Id == 0)
                Id = httpCredentialsDB.Insert(this);
            else
                httpCredentialsDB.Update(this);
        }

        /// <summary>
        /// Save for credentials brought from elsewhere (a recovery file): one whose Id is stored
        /// here is updated; otherwise a credential of the same name takes it in, or it is inserted.
        /// </summary>
        public void SafeSave()
        {
            HttpCredentialsDB httpCredentialsDB = new HttpCredentialsDB();

            if (Id == 0 || httpCredentialsDB.Retrive(Id) == null)
            {
                HttpCredential sameName = httpCredentialsDB.Retrive(Name);
                Id = sameName == null ? 0 : sameName.Id;
            }

            Save();
        }

        public override bool Equals(object obj)
        {
            HttpCredential other = obj as HttpCredential;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A copy that can be changed without touching the original; null stays null.
        /// </summary>
        public static HttpCredential Clone(HttpCredential httpCredential)
        {
            if (httpCredential == null)
                return null;

            return new HttpCredential
            {
                Id = httpCredential.Id,
                Name = httpCredential.Name,
                UserName = httpCredential.UserName,
                Password = httpCredential.Password,
                Port = httpCredential.Port
            };
        }

        public static List<HttpCredential> GetAllHttpCredential()
        {
            return new HttpCredentialsDB().RetriveAll();
        }

        public static HttpCredential GetHttpCredential(int id)
        {
            return new HttpCredentialsDB().Retrive(id);
        }

        public static HttpCredential GetHttpCredential(string name)
        {
            return new HttpCredentialsDB().Retrive(name);
        }

        /// <summary>
        /// The credential new printers get (Settings.DefaultHttpCredential); null when none is set.
        /// </summary>
        public static HttpCredential GetDefault()
        {
            return Settings.DefaultHttpCredential;
        }

        public static void RemoveAll()
        {
            new HttpCredentialsDB().DeleteAll();
        }
    }
}
