/*
 * Reads and writes printer values over SNMP on UDP port 161, with one path for versions 1 and 2
 * (community strings) and another for version 3 (user-based security). Every public method takes
 * its host, credentials, timeout and retries from printerDevice.SnmpEntry. On versions 1 and 2 the
 * calls go through SnmpManager and use IpAddressResolved when it is non-empty and AddressName
 * otherwise; GetBulkResponse is the exception and always uses IpAddressResolved. Version 3 calls
 * sleep for SnmpV3WaitInterval, build an authentication provider and then a privacy provider
 * (which also set flags on the entry), run an engine discovery, send the request built from that
 * report, and resend once when the report shows zero boots and time. Most read methods turn
 * failures into null, an empty string or an empty dictionary instead of throwing, and the Int32
 * wrappers parse the text that GetResponse and GetNextResponse return.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    /// <summary>
    /// Holds no state apart from _trys. Each call reads its settings from the PrinterDevice passed
    /// in and may set UseAuthentication and UsePrivacy on that device's SnmpEntry.
    /// </summary>
    public static class SnmpHelper
    {
        // Contador de Tentativas de comunicação
        private static int _trys = 0;

        /// <summary>
        /// Fetches one OID and returns its raw value: ValueByte of the first variable on versions 1
        /// and 2, or the Data.ToBytes form of the first variable on version 3. Returns null when
        /// the library gives no list, when any exception is thrown, when the version 3 reply fails
        /// the error check, and for any version other than 1, 2 or 3.
        /// </summary>
        public static object GetResponseArray(string oid, PrinterDevice printerDevice)
        {


            // Versions 1 and 2 share one branch, use CommunityRead as the community string and
            // always use port 161.
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version2 || printerDevice.SnmpEntry.Version == SnmpVersion.Version1)
            {

                // A resolved IP takes precedence, and an empty IpAddressResolved falls back to
                // AddressName. This test sits before the try, so a null IpAddressResolved throws
                // NullReferenceException to the caller.
                if (printerDevice.IpAddressResolved.Length > 0)
                {
                    try
                    {
                        List<SnmpVariable> snmpResponse = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetResponseArray(new [] { oid },
                            new Agent(printerDevice.IpAddressResolved, printerDevice.SnmpEntry.CommunityRead,
                                         printerDevice.SnmpEntry.Timeout, printerDevice.SnmpEntry.Retries, 161) );
                        if (snmpResponse != null)
                        {
                            // Only the first variable is read, because a single OID was requested.
                            // An empty list would throw on the index and be caught below, which
                            // returns null.
                            return snmpResponse[0].ValueByte;
                        }
                        return null;
                    }
                    catch (JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpException e)
                    {
                        // Library SNMP errors and every other exception both end as null, so
                        // callers get the same result for a timeout as for an absent value.
                        return null;
                    }
                    catch (Exception e)
                    {
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        List<SnmpVariable> snmpResponse = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetResponseArray(new[] { oid },
                        new JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Agent(printerDevice.AddressName, printerDevice.SnmpEntry.CommunityRead,
                                     printerDevice.SnmpEntry.Timeout, printerDevice.SnmpEntry.Retries, 161));
                        if (snmpResponse != null)
                        {
                            return snmpResponse[0].ValueByte;
                        }
                        return null;
                    }
                    catch (JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpException e)
                    {
                        return null;
                    }
                    catch (Exception e)
                    {
                        return null;
                    }
                }
            }
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version3)
            {
                // Blocks the calling thread for SnmpV3WaitInterval milliseconds before each
                // version 3 request.
                System.Threading.Thread.Sleep(printerDevice.SnmpEntry.SnmpV3WaitInterval);
                string userReadName = printerDevice.SnmpEntry.UserReadV3;
                String passUserRead = printerDevice.SnmpEntry.PassUserReadV3;
                String privacyPassword = printerDevice.SnmpEntry.PrivacyPassword;
                // The authentication provider must be built first, because the privacy provider
                // wraps it. Both helpers also set flags on the device's SnmpEntry.
                IAuthenticationProvider auth = GetAuthenticationProvider(printerDevice, passUserRead);
                IPrivacyProvider priv = GetPrivacyProvider(printerDevice, privacyPassword, auth);
                int mAgentPort = 161;
                // Collects the converted variables so that the return at the end can give null
                // when nothing passed the error check.
                List<SnmpVariable> snmpResponse = new List<SnmpVariable>();
                try
                {
                    // This is SNMPv3 engine discovery: the agent's report supplies the engine
                    // parameters that the authenticated request needs. Only IpAddressResolved is
                    // used here, and IPAddress.Parse throws on an empty value or a host name,
                    // which the catch turns into null.
                    ReportMessage report = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging.Messenger.GetNextDiscovery(SnmpType.GetRequestPdu).GetResponse(
                    printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort) ,printerDevice.SnmpEntry.Retries);
                    // The context name is stored on the report because the request below is built
                    // from the report.
                    report.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                    // Prepare request message
                    ISnmpMessage getRequestMsg = new GetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, priv, Messenger.MaxMessageSize, report).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    // For the resend, the first reply is passed in place of the report, so the new
                    // request takes its parameters from that reply. New message and request ids
                    // are drawn, and only the second reply is kept.
                    if (report.Parameters.EngineBoots.ToInt32() == 0 && report.Parameters.EngineTime.ToInt32() == 0)
                        //Parameter nao foi preenchido Then refaz o comando abaixo
                    {
                        // The context name must be set on the first reply before that reply
                        // becomes the source of the second request.
                        getRequestMsg.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                        getRequestMsg = new GetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, priv, Messenger.MaxMessageSize, getRequestMsg).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    }
                    // Maybe something went wrong on agent-side, but that is not our problem
                    if (getRequestMsg.Pdu().ErrorStatus.ToInt32() == 0 && getRequestMsg.Pdu().Variables[0].Data.TypeCode != SnmpType.NoSuchInstanceException)
                    {
                        // Runs only when ErrorStatus is 0 and the first variable is not
                        // NoSuchInstance; the other variables are not checked. Each variable in
                        // the reply becomes an SnmpVariable with its OID text, raw bytes and
                        // mapped type.
                        foreach (var variable in getRequestMsg.Pdu().Variables)
                        {
                            SnmpVariable snmpVar = new SnmpVariable(variable.Id.ToString());
                            snmpVar.Value = variable.Data.ToBytes();
                            // ConvertVariableType turns any type code it does not list into Null.
                            snmpVar.Type = ConvertVariableType(variable.Data.TypeCode);
                            snmpResponse.Add(snmpVar);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in discovery, address parsing or sending gives null, the same as
                    // the version 1 and 2 branch.
                    return null;
                }
                // The list is still empty when the error check failed, and that case also gives
                // null.
                return snmpResponse.Count > 0 ? snmpResponse[0].Value : null;
            }

            // Reached only for a version other than 1, 2 or 3.
            return null;
        }

        /// <summary>
        /// Validação para utilizar Split de Palavras
        /// </summary>
        /// <param name="input"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        private static bool ExactMatch(string input, string match)
        {
            // Escapes match and wraps it in \b word boundaries, so regex characters in match are
            // taken literally and only whole words count. For input "Paper Jam", match "Jam" gives
            // true, while match "Ja" gives false because the letter 'm' follows it.
            return System.Text.RegularExpressions.Regex.IsMatch(input, string.Format(@"\b{0}\b", System.Text.RegularExpressions.Regex.Escape(match)));
        }

        /// <summary>
        /// O objeto GetResponse irá retornar informação.
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        public static object GetResponse(string oid, PrinterDevice printerDevice)
        {


            // Returns the value as text: the ToString of the library result on versions 1 and 2,
            // or of the first variable's Data on version 3. Every failure on these paths returns
            // an empty string, but an unknown version returns an empty OctetString object rather
            // than a string.
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version2 || printerDevice.SnmpEntry.Version == SnmpVersion.Version1)
            {

                if (printerDevice.IpAddressResolved.Length > 0)
                {
                    try
                    {
                        // This SnmpManager overload takes the community string, then port 161,
                        // then retries, then timeout, in that order.
                        object snmpResponse =
                            JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetResponse(oid,
                                printerDevice.IpAddressResolved,
                                printerDevice.SnmpEntry.CommunityRead, 161, printerDevice.SnmpEntry.Retries,
                                printerDevice.SnmpEntry.Timeout);
                        if (snmpResponse != null)
                        {
                            return snmpResponse.ToString();
                        }
                        // A null result and a thrown exception both give "", which
                        // GetResponseInt32 later parses as 0.
                        return "";
                    }
                    catch (JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpException)
                    {
                        return "";
                    }
                    catch (Exception)
                    {
                        return "";
                    }
                }
                // Reached only when IpAddressResolved is empty, because every path in the branch
                // above returns.
                try
                {
                    object snmpResponse =
                        JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetResponse(oid,
                            printerDevice.AddressName,
                            printerDevice.SnmpEntry.CommunityRead, 161, printerDevice.SnmpEntry.Retries,
                            printerDevice.SnmpEntry.Timeout);
                    if (snmpResponse != null)
                    {
                        return snmpResponse.ToString();
                    }
                    return "";
                }
                catch (JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpException)
                {
                    return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version3)
            {
                // Follows the same version 3 sequence as GetResponseArray: wait, build providers,
                // discover, send, and resend once on zero boots and time.
                System.Threading.Thread.Sleep(printerDevice.SnmpEntry.SnmpV3WaitInterval);
                string userReadName = printerDevice.SnmpEntry.UserReadV3;
                String passUserRead = printerDevice.SnmpEntry.PassUserReadV3;
                String privacyPassword = printerDevice.SnmpEntry.PrivacyPassword;
                IAuthenticationProvider auth = GetAuthenticationProvider(printerDevice, passUserRead);
                IPrivacyProvider priv = GetPrivacyProvider(printerDevice, privacyPassword, auth);
                int mAgentPort = 161;
                // Starts as "" so that an exception, swallowed by the empty catch, and a failed
                // error check both return an empty string.
                object result = "";
                try
                {
                    ReportMessage report = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging.Messenger.GetNextDiscovery(SnmpType.GetRequestPdu).GetResponse(
                    printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    report.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                    // Prepare request message
                    ISnmpMessage getRequestMsg = new GetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, priv, Messenger.MaxMessageSize, report).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    if (report.Parameters.EngineBoots.ToInt32() == 0 && report.Parameters.EngineTime.ToInt32() == 0)
                    {
                        getRequestMsg.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                        getRequestMsg = new GetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, priv, Messenger.MaxMessageSize, getRequestMsg).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    }
                    // Maybe something went wrong on agent-side, but that is not our problem
                    if (getRequestMsg.Pdu().ErrorStatus.ToInt32() == 0 && getRequestMsg.Pdu().Variables[0].Data.TypeCode != SnmpType.NoSuchInstanceException)
                    {
                        // Only the first variable is turned into text; any further variables in
                        // the reply are ignored.
                        result = getRequestMsg.Pdu().Variables[0].Data.ToString();
                    }
                }
                catch (Exception)
                {
                }
                return result;
            }
            // Returns an OctetString, not a string, so callers that call ToString on it get that
            // type's text form.
            return new OctetString("");
        }

        /// <summary>
        /// Objeto GetNextResponse irá retornar informação.
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        public static object GetNextResponse(ref string oid, PrinterDevice printerDevice)
        {
            // Reads the value that follows oid. The caller's oid is passed by reference: on
            // versions 1 and 2 it goes on to SnmpManager.GetNextResponse, and on version 3 it is
            // replaced with the OID the agent returned. The value comes back as text, or as "" on
            // failure.
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version1 || printerDevice.SnmpEntry.Version == SnmpVersion.Version2)
            {
                if (printerDevice.IpAddressResolved.Length > 0)
                {
                    try
                    {
                        // This overload receives only the host and CommunityRead; the entry's
                        // timeout, retries and port are not passed on this path.
                        object response =
                          JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetNextResponse(ref oid,
                                printerDevice.IpAddressResolved,
                                printerDevice.SnmpEntry.CommunityRead);
                        if (response != null)
                        {
                            return response.ToString();
                        }
                        return "";
                    }
                    catch (Exception)
                    {
                        // Any exception gives "", the same result the caller gets for an empty
                        // value.
                        return "";
                    }
                }
                try
                {
                    object response =
                        JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetNextResponse(ref oid,
                            printerDevice.AddressName,
                            printerDevice.SnmpEntry.CommunityRead);
                    if (response != null)
                    {
                        return response.ToString();
                    }
                    return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version3)
            {
                System.Threading.Thread.Sleep(printerDevice.SnmpEntry.SnmpV3WaitInterval);
                string userReadName = printerDevice.SnmpEntry.UserReadV3;
                String passUserRead = printerDevice.SnmpEntry.PassUserReadV3;
                String privacyPassword = printerDevice.SnmpEntry.PrivacyPassword;
                IAuthenticationProvider auth = GetAuthenticationProvider(printerDevice, passUserRead);
                IPrivacyProvider priv = GetPrivacyProvider(printerDevice, privacyPassword, auth);
                int mAgentPort = 161;

                // Unlike the other version 3 reads, this sequence runs outside any try block. An
                // exception from address parsing, discovery or sending therefore reaches the
                // caller.
                ReportMessage report = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging.Messenger.GetNextDiscovery(SnmpType.GetRequestPdu).GetResponse(
                printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                report.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                // Prepare request message
                ISnmpMessage getnextMsg = new GetNextRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, priv, Messenger.MaxMessageSize, report).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                // Same single resend as GetResponseArray when the report shows zero boots and zero
                // time.
                if (report.Parameters.EngineBoots.ToInt32() == 0 && report.Parameters.EngineTime.ToInt32() == 0)
                {
                    getnextMsg.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                    getnextMsg = new GetNextRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, priv, Messenger.MaxMessageSize, getnextMsg).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                }
                // Maybe something went wrong on agent-side, but that is not our problem
                if (getnextMsg.Pdu().ErrorStatus.ToInt32() == 0 && getnextMsg.Pdu().Variables[0].Data.TypeCode != SnmpType.NoSuchInstanceException)
                {
                    // The oid is advanced only when the reply passes the error check. When "" is
                    // returned, the caller's oid keeps its previous value.
                    oid = getnextMsg.Pdu().Variables[0].Id.ToString();
                    return getnextMsg.Pdu().Variables[0].Data.ToString();
                }
                return "";


            }
            // An unknown version returns an empty OctetString and leaves oid unchanged.
            return new OctetString("");
        }

        /// <summary>
        /// Formatar de GetResponse para Inteiro
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        public static int GetResponseInt32(string oid, PrinterDevice printerDevice)
        {
            // The value -1 is returned only when GetResponse gives null.
            int result = -1;
            object response = GetResponse(oid, printerDevice);
            if (response != null)
            {
                // TryParse writes 0 into result when parsing fails. So "" from an unreachable
                // device returns 0, not -1, and "120" returns 120.
                Int32.TryParse(response.ToString(), out result);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Formatar de GetResponse para Inteiro
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="printerDevice"></param>
        /// <param name="returnDefaultValue"></param>
        /// <returns></returns>
        public static int GetResponseInt32(string oid, PrinterDevice printerDevice, int returnDefaultValue)
        {

            // The default replaces an exact -1 and a response that is not a number, such as the ""
            // of an unreachable device.
            int result;
            // The reply is turned into text before parsing, so a reply of "15" returns 15. For an
            // unknown version, the OctetString's text form is what gets parsed.
            if (!Int32.TryParse(GetResponse(oid, printerDevice).ToString(), out result) || result == -1)
            {
                return returnDefaultValue;
            }
            return result;
        }

        /// <summary>
        /// Formatar GetNextResponse para Inteiro
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        public static int GetNextResponseInt32(ref string oid, PrinterDevice printerDevice)
        {
            // Starts at 0, and TryParse also writes 0 on failure. A missing, empty or non-numeric
            // value therefore returns 0, even though GetNextResponse may already have advanced
            // oid.
            int result = 0;
            Object response = GetNextResponse(ref oid, printerDevice);
            if (response != null)
            {
                Int32.TryParse(response.ToString(), out result);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Modificar informação.
        /// Função de SET.
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="setValue"></param>
        /// <param name="printerDevice"></param>
        public static void Set(string oid, string setValue, PrinterDevice printerDevice)
        {
            // Writes setValue to oid. There is no return value and the agent's reply is not
            // checked. Versions 1 and 2 use CommunityWrite and the same host choice as the reads,
            // and nothing here catches exceptions, so failures reach the caller.
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version1 || printerDevice.SnmpEntry.Version == SnmpVersion.Version2)
            {
                if (printerDevice.IpAddressResolved.Length > 0)
                {
                    // The value is always typed OctetString, so numeric values are sent as strings
                    // as well.
                    JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.SetResponse(oid, setValue,
                        SnmpVariableType.OctetString, printerDevice.IpAddressResolved,
                        printerDevice.SnmpEntry.CommunityWrite);
                    return;
                }
                JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.SetResponse(oid, setValue,
                    SnmpVariableType.OctetString, printerDevice.AddressName,
                    printerDevice.SnmpEntry.CommunityWrite);
                return;
            }
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version3)
            {
                // Version 3 writes use the same user and password fields as the reads: UserReadV3,
                // PassUserReadV3 and PrivacyPassword.
                System.Threading.Thread.Sleep(printerDevice.SnmpEntry.SnmpV3WaitInterval);
                string userReadName = printerDevice.SnmpEntry.UserReadV3;
                String passUserRead = printerDevice.SnmpEntry.PassUserReadV3;
                String privacyPassword = printerDevice.SnmpEntry.PrivacyPassword;
                IAuthenticationProvider auth = GetAuthenticationProvider(printerDevice, passUserRead);
                IPrivacyProvider priv = GetPrivacyProvider(printerDevice, privacyPassword, auth);
                int mAgentPort = 161;
                // Discovery runs for a SetRequestPdu here. Only IpAddressResolved is used, because
                // IPAddress.Parse needs a literal address.
                var report = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging.Messenger.GetNextDiscovery(SnmpType.SetRequestPdu).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                report.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                var setRequestMsg = new SetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid), new OctetString(setValue)) }, priv, Messenger.MaxMessageSize, report).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                // The first reply is kept only to serve as the source of the resend when the
                // report shows zero boots and time; the final reply is discarded.
                if ((report.Parameters.EngineBoots.ToInt32() == 0) && report.Parameters.EngineTime.ToInt32() == 0)
                {
                    setRequestMsg.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                    setRequestMsg = new SetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), new List<Variable> { new Variable(new ObjectIdentifier(oid), new OctetString(setValue)) }, priv, Messenger.MaxMessageSize, setRequestMsg).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                }
            }
        }

        /// <summary>
        /// Função 0 GetBulkRequest
        /// Recolher informação por oids devolvendo Dictionary de string
        /// Função utilizada para Status e Queries de Impressaos
        /// </summary>
        /// <param name="oids"></param>
        /// <param name="nonRepeaters"></param>
        /// <param name="maxRepetitions"></param>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        public static object GetBulkResponse(string[] oids, int nonRepeaters, int maxRepetitions, PrinterDevice printerDevice)
        {
            // Maps OID text to value text. The same dictionary is the result for every version,
            // and an unknown version leaves it empty.
            Dictionary<string, string> response = new Dictionary<string, string>();
            if (printerDevice.SnmpEntry.Version == SnmpVersion.Version2 || printerDevice.SnmpEntry.Version == SnmpVersion.Version1)
            {

                try
                {
                    // The library call receives maxRepetitions before nonRepeaters, the reverse of
                    // this method's parameter order. It is sent only to IpAddressResolved, with no
                    // AddressName fallback.
                    List<SnmpVariable> snmpResponse = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpManager.GetBulkResponse(oids, maxRepetitions, nonRepeaters,
                            printerDevice.IpAddressResolved,
                            printerDevice.SnmpEntry.CommunityRead);
                    if (snmpResponse != null)
                    {
                        foreach (SnmpVariable snmpVariable in snmpResponse)
                        {
                            // Add throws when an OID repeats, and the bare catch below then
                            // returns the entries gathered so far.
                            response.Add(snmpVariable.ObjectIdentifier.ToString(), snmpVariable.Value.ToString());
                        }
                    }

                }
                catch
                {
                    // Returns whatever was added before the failure, which may be a partial map.
                    return response;
                }
            }
            else if (printerDevice.SnmpEntry.Version == SnmpVersion.Version3)
            {
                System.Threading.Thread.Sleep(printerDevice.SnmpEntry.SnmpV3WaitInterval);
                List<Variable> variable = new List<Variable>();
                foreach (string oid in oids)
                {
                    // All OIDs go into one bulk request. As GetBulk defines, the agent fetches the
                    // first nonRepeaters of them once and repeats the rest up to maxRepetitions
                    // times.
                    variable.Add(new Variable(new ObjectIdentifier(oid)));
                }

                string userReadName = printerDevice.SnmpEntry.UserReadV3;
                String passUserRead = printerDevice.SnmpEntry.PassUserReadV3;
                String privacyPassword = printerDevice.SnmpEntry.PrivacyPassword;
                IAuthenticationProvider auth = GetAuthenticationProvider(printerDevice, passUserRead);
                IPrivacyProvider priv = GetPrivacyProvider(printerDevice, privacyPassword, auth);
                int mAgentPort = 161;
                try
                {
                    // Discovery runs for a GetBulkRequestPdu. The rest of the sequence matches
                    // GetResponseArray, including the single resend on zero boots and time.
                    ReportMessage report = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging.Messenger.GetNextDiscovery(SnmpType.GetBulkRequestPdu).GetResponse(
                        printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    report.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                    // Prepare request message
                    ISnmpMessage snmpMessage = new GetBulkRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), nonRepeaters, maxRepetitions, variable, priv, Messenger.MaxMessageSize, report).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    if (report.Parameters.EngineBoots.ToInt32() == 0 && report.Parameters.EngineTime.ToInt32() == 0)
                    {
                        snmpMessage.Scope.ContextName = new OctetString(printerDevice.SnmpEntry.ContextNameV3);
                        snmpMessage = new GetBulkRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(userReadName), nonRepeaters, maxRepetitions, variable, priv, Messenger.MaxMessageSize, snmpMessage).GetResponse(printerDevice.SnmpEntry.Timeout, new IPEndPoint(IPAddress.Parse(printerDevice.IpAddressResolved), mAgentPort), printerDevice.SnmpEntry.Retries);
                    }
                    // Maybe something went wrong on agent-side, but that is not our problem
                    if (snmpMessage.Pdu().ErrorStatus.ToInt32() == 0 && snmpMessage.Pdu().Variables[0].Data.TypeCode != SnmpType.NoSuchInstanceException)
                    {
                        // Only the first variable was checked for NoSuchInstance. Each variable is
                        // added under its OID, and a repeated OID throws and sends control to the
                        // catch.
                        foreach (var var in snmpMessage.Pdu().Variables)
                        {
                            response.Add(var.Id.ToString(), var.Data.ToString());
                        }
                    }
                }
                catch (Exception)
                {
                    // Unlike the version 1 and 2 catch, this one drops any entries already added
                    // and returns a new empty dictionary.
                    return new Dictionary<string,string>();
                }
            }


            return response;
        }

        private static IAuthenticationProvider GetAuthenticationProvider(PrinterDevice printerDevice, string password)
        {
            // Uses the library's shared default provider when AuthenticationHashV3 is None.
            IAuthenticationProvider auth = DefaultAuthenticationProvider.Instance;
            if (printerDevice.SnmpEntry.AuthenticationHashV3 != AuthenticationDigests.None)
            {
                // Sets UseAuthentication on the device's SnmpEntry as a side effect. Any hash
                // other than None sets it, including one that is neither MD5 nor SHA1, which keeps
                // the default provider.
                printerDevice.SnmpEntry.UseAuthentication = true;
                if (printerDevice.SnmpEntry.AuthenticationHashV3 == AuthenticationDigests.MD5)
                {
                    // The key is built from the password argument, which every caller takes from
                    // PassUserReadV3.
                    auth = new MD5AuthenticationProvider(new OctetString(password));
                }
                else if (printerDevice.SnmpEntry.AuthenticationHashV3 == AuthenticationDigests.SHA1)
                {
                    auth = new SHA1AuthenticationProvider(new OctetString(password));
                }
            }
            return auth;
        }

        private static IPrivacyProvider GetPrivacyProvider(PrinterDevice printerDevice, string password, IAuthenticationProvider auth)
        {
            // The default privacy provider wraps the given auth provider.
            IPrivacyProvider priv = new DefaultPrivacyProvider(auth);

            // A privacy provider is chosen only when both a privacy level and an authentication
            // hash are set. A privacy level with hash None keeps the default.
            if (printerDevice.SnmpEntry.AuthenticationLevelV3 != PrivacyProtocols.None && printerDevice.SnmpEntry.AuthenticationHashV3 != AuthenticationDigests.None)
            {
                // Both flags are set on the device's SnmpEntry as a side effect.
                printerDevice.SnmpEntry.UsePrivacy = true;
                printerDevice.SnmpEntry.UseAuthentication = true;

                // Each listed level builds an AES or DES provider keyed with the password
                // argument, taken from PrivacyPassword, and chained to auth. Any other level keeps
                // the default provider.
                if (printerDevice.SnmpEntry.AuthenticationLevelV3 == PrivacyProtocols.AES128)
                {
                    priv = new AESPrivacyProvider(new OctetString(password), auth);
                }
                else if (printerDevice.SnmpEntry.AuthenticationLevelV3 == PrivacyProtocols.AES192)
                {
                    priv = new AESPrivacyProvider(new OctetString(password), auth);
                }
                else if (printerDevice.SnmpEntry.AuthenticationLevelV3 == PrivacyProtocols.AES256)
                {
                    priv = new AESPrivacyProvider(new OctetString(password), auth);
                }
                else if (printerDevice.SnmpEntry.AuthenticationLevelV3 == PrivacyProtocols.DES)
                {
                    priv = new DESPrivacyProvider(new OctetString(password), auth);
                }
                else if (printerDevice.SnmpEntry.AuthenticationLevelV3 == PrivacyProtocols.TripleDES)
                {
                    priv = new DESPrivacyProvider(new OctetString(password), auth);
                }
            }
            return priv;
        }

        private static SnmpVariableType ConvertVariableType(SnmpType typeCode)
        {
            // Maps the version 3 library's type codes onto the SnmpVariableType values stored in
            // SnmpVariable, matched by name, with Ip becoming IpAddress. Any code not listed
            // becomes Null, as does Null itself.
            switch (typeCode)
            {
                case SnmpType.Integer:
                    return SnmpVariableType.Integer;
                case SnmpType.OctetString:
                    return SnmpVariableType.OctetString;
                case SnmpType.Null:
                    return SnmpVariableType.Null;
                case SnmpType.ObjectIdentifier:
                    return SnmpVariableType.ObjectIdentifier;
                case SnmpType.Ip:
                    return SnmpVariableType.IpAddress;
                case SnmpType.Counter32:
                    return SnmpVariableType.Counter32;
                case SnmpType.Gauge32:
                    return SnmpVariableType.Gauge32;
                case SnmpType.TimeTicks:
                    return SnmpVariableType.TimeTicks;
                case SnmpType.Opaque:
                    return SnmpVariableType.Opaque;
                case SnmpType.Counter64:
                    return SnmpVariableType.Counter64;
                case SnmpType.Unsigned32:
                    return SnmpVariableType.Unsigned32;
                case SnmpType.NoSuchObjectException:
                    return SnmpVariableType.NoSuchObjectException;
                case SnmpType.NoSuchInstanceException:
                    return SnmpVariableType.NoSuchInstanceException;
                case SnmpType.EndOfMibViewException:
                    return SnmpVariableType.EndOfMibViewException;
                default:
                    return SnmpVariableType.Null;
            }
        }
    }
}
