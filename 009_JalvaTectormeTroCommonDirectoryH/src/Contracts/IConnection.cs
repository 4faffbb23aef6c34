/*
 * Contract for a disposable directory connection whose server address, port, domain, credentials,
 * session options, timeout and authentication type are settable, with Connect and FetchDNs
 * returning a list of strings.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Contracts
{
    public interface IConnection : IDisposable
    {
        string ServerAddress { get; set; }

        string Port { get; set; }

        string Domain { get; set; }

        string Password { get; set; }

        string Username { get; set; }

        SessionOptions SessionOptions { get; set; }

        int Timeout { get; set; }

        AuthType AuthType { get; set; }

        void Connect();

        List<string> FetchDNs();
    }
}
