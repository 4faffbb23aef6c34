/*
 * Queries a printer over UDP port 9300 with fixed binary commands and parses the replies into
 * model, manufacturer, serial numbers, firmware version, a module flag, a color flag and supply
 * levels. Every query goes through SendPacket, which sends one command, gathers the reply
 * datagrams into one array and answers each datagram on a separate thread from the shared reply
 * buffer. Load must run before the information properties are read; until then they hold their
 * defaults. Most parsers read length-prefixed ASCII strings at fixed offsets and fall back to the
 * device characteristics command when the first reply does not give a usable value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    public class NpapHelper
    {
        /// <summary>
        /// Target address for SendPacket and SendResponse; it must parse with IPAddress.Parse, and
        /// the constructor stores either the resolved value or the raw input.
        /// </summary>
        readonly string  _ip;
        /// <summary>
        /// Six-byte reply sent after each received datagram: bytes 0 to 3 are set in the
        /// constructor and bytes 4 and 5 are overwritten from every datagram SendPacket receives,
        /// so this buffer is shared between the receive loop and the reply threads.
        /// </summary>
        byte[] _reponsePacket;

        string _manufacturerName;
        string _modelName;
        string _serialNumber;
        List<string> _suppliesSerialNumbers;
        string _firmwareVersion;
        bool _nmfModuleIsInstalled;
        bool _isColor;
        public bool NmfModuleIsInstalled
        {
            get { return _nmfModuleIsInstalled; }
        }
        public bool IsColor
        {
            get { return _isColor; }
        }
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
        }
        /// <summary>
        /// Filled only by Load or LoadSuppliesSerialNumber; null before either has run.
        /// </summary>
        public List<string> SuppliesSerialNumbers
        {
            get { return _suppliesSerialNumbers; }
        }
        public string SerialNumber
        {
            get { return _serialNumber; }
        }
        public string ModelName
        {
            get { return _modelName; }
        }
        /// <summary>
        /// First space-separated word of ModelName; an empty model name splits into one empty word,
        /// so the field is left unset.
        /// </summary>
        public string ManufacturerName
        {
            get { return _manufacturerName; }
        }

        /// <summary>
        /// Any exception from the name resolution keeps the given string as the address; bytes 4
        /// and 5 of the reply buffer stay zero until the first datagram arrives.
        /// </summary>
        public NpapHelper(string ip)
        {
            try
            {
               _ip = DeviceStatistics.Statistic.RevolverDNS(ip);
            }
            catch
            {
                _ip = ip;
            }

            // The reply header shares bytes 0, 2 and 3 with the command headers below but carries
            // 0x03 at byte 1 instead of 0x00.
            _reponsePacket = new byte[6];
            _reponsePacket[0] = 0x01;
            _reponsePacket[1] = 0x03;
            _reponsePacket[2] = 0x40;
            _reponsePacket[3] = 0x31;
        }

        #region Load Information

        /// <summary>
        /// Same as Load(false), so no packet files are written.
        /// </summary>
        public void Load()
        {
            Load(false);
        }


        #endregion

        #region printer Status
        /// <summary>
        /// Raw reply to the same query that GetAllSuppliesStatus parses.
        /// </summary>
        public byte[] GetBytesAllSupplies()
        {
            return SendPacket(CMDAllSuppliesInformation_02());
        }


        /// <summary>
        /// Returns one percentage per supply record found after the last 0xFF byte of the reply.
        /// Each record skips two bytes, then holds a 4-byte big-endian total and a 4-byte
        /// big-endian current value, and the result is current * 100 / total in integer arithmetic;
        /// e.g. total 00 00 01 F4 (500) and current 00 00 00 FA (250) give 50.
        /// </summary>
        public List<int> GetAllSuppliesStatus()
        {
            var x = new List<int>();
            var received = new List<byte>(SendPacket(CMDAllSuppliesInformation_02()));
            int arraySuppliesInfoStarPosition = 0;
            // Keeps the last 0xFF seen, not the first; if none is found, the record scan starts at
            // index 2.
            for (int i = 0; i < received.Count - 1; i++)
            {
                if (received[i] == 0xFF)
                {
                    arraySuppliesInfoStarPosition = i;
                }
            }

            // Each pass adds 13 and then 1 to i, so records are 14 bytes apart; i + 9 < Count
            // keeps the last byte of the current value inside the reply.
            for (int i = arraySuppliesInfoStarPosition + 2; i + 9 < received.Count; i = i + 13, i++)
            {
                // ReSharper disable once UnusedVariable
                byte a = received[i];
                // ReSharper disable once UnusedVariable
                byte b = received[i + 1];

                var totalstatus = received.GetRange(i + 2, 4).ToArray();
                var actualStatus = received.GetRange(i + 6, 4).ToArray();

                x.Add(GetPercentStatus(totalstatus, actualStatus));
            }

            return x;
        }

        /// <summary>
        /// Integer percentage of currentStatus against status; a zero total raises
        /// DivideByZeroException to the caller.
        /// </summary>
        private int GetPercentStatus(byte[] status, byte[] currentStatus)
        {
            int total = GetIntValue(status);
            int currentValue = GetIntValue(currentStatus);

            return ((currentValue * 100) / total);
        }

        /// <summary>
        /// Reads four bytes as a big-endian number, e.g. 00 01 00 02 gives 65538; any other length
        /// gives 0, and values above Int32.MaxValue make Convert.ToInt32 throw OverflowException.
        /// </summary>
        private int GetIntValue(byte[] value)
        {
            double intValue = 0;

            if (value.Length == 4)
            {
                intValue = Convert.ToDouble(value[0]) * Math.Pow(256, 3);
                intValue += Convert.ToDouble(value[1]) * Math.Pow(256, 2);
                intValue += Convert.ToDouble(value[2]) * Math.Pow(256, 1);
                intValue += Convert.ToDouble(value[3]) * Math.Pow(256, 0);
            }

            return Convert.ToInt32(intValue);

        }

        #endregion

        /// <summary>
        /// Runs the queries in sequence to fill every information field, and every step after the
        /// supply query sends its own UDP exchange. Exceptions are not caught here, so a failure
        /// stops the load and leaves the later fields unchanged. When writeSuppliesPacketsInDisk is
        /// true, the supply reply and its segments are also written to the current directory.
        /// </summary>
        public void Load(bool writeSuppliesPacketsInDisk)
        {
            // This one reply is parsed for the model name, the supply serial numbers and the
            // device serial number.
            byte[] supplyInfo = SendPacket(CMDSupplyInformation());
            _modelName = GetModelName(supplyInfo);
            string[] manufacturerarray = _modelName.Split(' ');
            if (manufacturerarray.Length >= 0 && manufacturerarray[0].Length > 0)
            {
                _manufacturerName = manufacturerarray[0];
            }
           _suppliesSerialNumbers = GetSerialNumbersFromSupplies(supplyInfo,writeSuppliesPacketsInDisk);
            _serialNumber = GetSerialNumber(supplyInfo);
            _nmfModuleIsInstalled = GetMFModuleIsInstalled();
            _firmwareVersion = GetFirmwareVersion();
            _isColor = GetIsColored();
        }

        /// <summary>
        /// Refreshes only SuppliesSerialNumbers; any failure is swallowed and leaves the previous
        /// list in place.
        /// </summary>
        public void LoadSuppliesSerialNumber()
        {
            try
            {
                byte[] supplyInfo = SendPacket(CMDSupplyInformation());
                _suppliesSerialNumbers = GetSerialNumbersFromSupplies(supplyInfo, false);
            }
            catch  { }
        }
        
        /// <summary>
        /// Looks for the byte run 00 03 02, reads the name length at marker + 4 and the text from
        /// marker + 5. An index past the end during the scan is swallowed and leaves the name
        /// empty. If the result lacks the fixed lowercase text checked below, it is replaced by the
        /// first length-prefixed string of the characteristics reply; e.g. a length byte of 12 at
        /// offset 51 means bytes 52 to 63.
        /// </summary>
        private string GetModelName(byte[] receivedPacket)
        {
            string returnValue = "";

            try
            {

                for (int i = 0; i < receivedPacket.Length; i++)
                {
                    if (receivedPacket[i] == 0x0 && receivedPacket[i + 1] == 0x3 && receivedPacket[i + 2] == 0x02)
                    {
                        int length = receivedPacket[i + 4];
                        returnValue = System.Text.Encoding.ASCII.GetString(receivedPacket, i + 5, length);
                        returnValue = returnValue.Replace("\0", "");
                        break;
                    }
                }

            }
            catch
            {

            }

            if (returnValue.ToLower().IndexOf("lexmark", System.StringComparison.Ordinal) == -1)
            {
                receivedPacket = SendPacket(CMDRequestDeviceCaracteristics());
                int length = receivedPacket[51];
                returnValue = System.Text.Encoding.ASCII.GetString(receivedPacket, 51 + 1, length);
                returnValue = returnValue.Replace("\0", "");
            }
            return returnValue;
        }

        /// <summary>
        /// Reads a length byte at offset 91 and the ASCII text after it. A blank result, or one
        /// longer than 13 characters after trimming, triggers the fallback, which walks three
        /// consecutive length-prefixed strings from offset 51 of the characteristics reply and
        /// keeps the third; e.g. lengths 10 at 51 and 5 at 62 put the third length at 68 and its
        /// text from 69.
        /// </summary>
        private string GetSerialNumber(byte[] receivedPacket)
        {
            string returnValue = "";

            try
            {
                int length = receivedPacket[91];
                returnValue = System.Text.Encoding.ASCII.GetString(receivedPacket, 91 + 1, length);
                returnValue = returnValue.Replace("\0", "");
            }
            catch
            {

            }

            if (returnValue.Trim().Length==0 || returnValue.Trim().Length>13)
            {
                receivedPacket = SendPacket(CMDRequestDeviceCaracteristics());
                int length1 = receivedPacket[51];
                int length2 = receivedPacket[length1 + 51 + 1];
                int length3 = receivedPacket[length1 + 51 + 1 + length2 + 1];
                returnValue = Encoding.ASCII.GetString(receivedPacket, length1 + 51 + 1 + length2 + 1 + 1, length3);
                returnValue = returnValue.Replace("\0", "");
            }
            return returnValue;
        }

        /// <summary>
        /// Splits the reply into segments that each start at a 03 02 byte pair and end just before
        /// the next pair, then reads one serial from each segment. A segment with a 05 02 marker
        /// gives the ASCII text after its 2-byte big-endian length, e.g. 00 0C gives 12 characters.
        /// A segment with neither marker gives an empty string, and a segment where the fixed
        /// 7-byte run comes first gives no entry, so the list can be shorter than the segment
        /// count.
        /// </summary>
        private List<string> GetSerialNumbersFromSupplies(byte[] receivedPacket, bool writeSuppliesPacketsInDisk)
        {

            List<byte[]> supplyPackets = new List<byte[]>();

            for (int i = 0; i < receivedPacket.Length - 1; i++)
            {
                if (receivedPacket[i] == 0x03 && receivedPacket[i + 1] == 0x02)
                {
                    List<byte> supplyPacket = new List<byte>();
                    // The last segment stops at the third byte from the end, where j + 4 exceeds
                    // the length; setting i = j makes the outer loop resume on the next marker.
                    for (int j = i; j < receivedPacket.Length - 2; j++)
                    {
                        supplyPacket.Add(receivedPacket[j]);
                        if (receivedPacket.Length < j + 4)
                        {
                            supplyPackets.Add(supplyPacket.ToArray());
                            i = j;
                            break;
                        }
                        else if (receivedPacket[j + 1] == 0x03 && receivedPacket[j + 2] == 0x02)
                        {
                            supplyPackets.Add(supplyPacket.ToArray());
                            i = j;
                            break;
                        }

                    }

                }
            }

            // Dumps one file per segment and one with the whole reply into the current directory;
            // write errors are ignored.
            if (writeSuppliesPacketsInDisk)
            {
                for (int i = 0; i < supplyPackets.Count; i++)
                {
                    try
                    {

                        StreamWriter outFile = new StreamWriter(Environment.CurrentDirectory + "\\suppliesSerial-"
                                                                + i + "-.pck", false);
                        // Segment bytes go through Encoding.Default text conversion, while the
                        // full-packet file below keeps the raw bytes.
                        outFile.Write(Encoding.Default.GetString(supplyPackets[i]));
                        outFile.Close();
                    }
                    catch 
                    { }
                }


                try
                {
                    File.WriteAllBytes(Environment.CurrentDirectory + "\\FullPacketSupplies.pck", receivedPacket);
                }
                catch 
                { }

            }

            var returnValue = new List<string>();

            for (int i = 0; i < supplyPackets.Count; i++)
            {
                string serial = "";
                bool wasFinded = false;
                // Length - 6 keeps j + 6 inside the segment for the seven-byte comparison.
                for (int j = 0; j < supplyPackets[i].Length - 6; j++)
                {

                    if (supplyPackets[i][j] == 0x4C && supplyPackets[i][j + 1] == 0x65 && supplyPackets[i][j + 2] == 0x78
                        && supplyPackets[i][j + 3] == 0x6D && supplyPackets[i][j + 4] == 0x61
                        && supplyPackets[i][j + 5] == 0x72 && supplyPackets[i][j + 6] == 0x6B)
                    {
                        wasFinded = true;
                        break;

                    }
                    if (supplyPackets[i][j] == 0x05 && supplyPackets[i][j + 1] == 0x02)
                    {

                        int length = supplyPackets[i][j + 2] * 256;
                        length += supplyPackets[i][j + 3];

                        serial = System.Text.Encoding.ASCII.GetString(supplyPackets[i], j + 4, length);

                        returnValue.Add(serial);
                        wasFinded = true;
                        break;
                    }
                }
                if (!wasFinded)
                {
                    returnValue.Add("");
                }
            }

            return returnValue;

        }

        /// <summary>
        /// Returns true on the first signature match: two byte signatures are searched in the reply
        /// to the first module query, and the second query is sent only when that reply matches
        /// neither.
        /// </summary>
        private bool GetMFModuleIsInstalled()
        {
            byte[] reponse = SendPacket(CMDGetModuleNMFIsIstalledSerieAntiga());
            for (int i = 0; i + 2 < reponse.Length; i++)
            {
                // Each loop stops early enough that reading i+1 to i+3 stays inside the buffer.
                if (reponse[i] == 0x4D && reponse[i + 1] == 0x46 && reponse[i + 2] == 0x50)
                {

                    return true;
                }
            }

            for (int i = 0; i + 3 < reponse.Length; i++)
            {
                if (reponse[i] == 0x53 && reponse[i + 1] == 0x43 && reponse[i + 2] == 0x53 && reponse[i + 3] == 0x49)
                {

                    return true;
                }
            }

            reponse = SendPacket(CMDGetModuleNMFIsIstalledSerieNova());
            for (int i = 0; i + 2 < reponse.Length; i++)
            {
                if (reponse[i] == 0x6D && reponse[i + 1] == 0x66 && reponse[i + 2] == 0x02)
                {

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Byte 22 of the characteristics reply decides: zero means not color, while any other
        /// value, or an exception such as a reply too short to index, counts as color.
        /// </summary>
        private bool GetIsColored()
        {
            try
            {
                byte[] result = SendPacket(CMDRequestDeviceCaracteristics());
                if (result[22] == 0)
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }


            return true;
        }
        /// <summary>
        /// Reads the second length-prefixed string of the characteristics reply, whose length byte
        /// follows the first string; e.g. a first length of 10 at 51 puts the second length at 62
        /// and its text from 63. Index errors give an empty string.
        /// </summary>
        private string GetFirmwareVersion()
        {
            byte[] result = SendPacket(CMDRequestDeviceCaracteristics());
            try
            {
                int length1 = result[51];
                int length2 = result[length1 + 51 + 1];
                string text = Encoding.ASCII.GetString(result, length1 + 51 + 2, length2);
                return text.Replace("\0", "");
            }
            catch (Exception)
            {
                return "";
            }

        }

        /// <summary>
        /// Reads a length byte at 19, then total and current one byte each at 20 + length + 21 and
        /// + 22; e.g. length 8 puts them at 49 and 50, and total 200 with current 50 gives 25.
        /// Results outside 0 to 100 give -999, as does any exception, including a zero total, whose
        /// infinite or NaN ratio makes Convert.ToInt32 throw.
        /// </summary>
        public int GetSupplyStatusT630()
        {
            byte[] result = SendPacket(CMDGetSupplyStatusT630());
            try
            {
                int total = result[20 + result[19] + 1 + 20];
                int current = result[20 + result[19] + 2 + 20];
                int variable = Convert.ToInt32((100.0 / total) * current);
                if (variable > 100 || variable < 0)
                    return -999;

                return variable;
            }
            catch
            {
                return -999;
            }
        }


        /// <summary>
        /// Sends one command from an ephemeral local port to port 9300 and collects reply datagrams
        /// until one flags itself as the last or a receive fails. Every datagram, the last one
        /// included, starts SendResponse on a new thread. The first datagram is kept whole and
        /// later ones are appended without their first 17 bytes. The 3-second receive timeout ends
        /// the loop and returns whatever was gathered, possibly an empty array.
        /// </summary>
        public byte[] SendPacket(byte[] packet)
        {

            var castSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            castSocket.DontFragment = true;
            castSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 3000);

            var ep = new IPEndPoint(IPAddress.Any, 0);
            EndPoint endpoint = ep;
            castSocket.Bind(ep);
            var ipep = new IPEndPoint(IPAddress.Parse(_ip), 9300);

            castSocket.SendTo(packet, packet.Length, SocketFlags.None, ipep);

            byte[] receivedPacket = new byte[1024];
            var packetList = new List<byte>();
            bool first = true;

            while (true)
            {
                try
                {
                    int counter = castSocket.ReceiveFrom(receivedPacket, ref endpoint);
                    // Copies bytes 4 and 5 into the reply buffer before the reply thread starts,
                    // so the reply carries this datagram's values.
                    _reponsePacket[4] = receivedPacket[4];
                    _reponsePacket[5] = receivedPacket[5];

                    var tr = new Thread(SendResponse);
                    tr.Start();


                    // Extracts bit 5 (mask 0x20) of byte 15 through string conversions: the byte
                    // becomes an 8-character binary string and index 2 is read. Example: 0x20
                    // gives "00100000" and '1', so more datagrams follow; 0x9F gives "10011111"
                    // and '0', which ends the loop.
                    Byte sequencyHandler = Convert.ToByte(Convert.ToString((Convert.ToInt32(Convert.ToString(receivedPacket[15], 16), 16)), 2).PadLeft(8, '0')[2]);

                    // Convert.ToByte stored the character code, so casting back to char and
                    // parsing yields 0 or 1.
                    int poslastpack = Int32.Parse(((char)sequencyHandler).ToString());

                    if (first)
                    {
                        first = false;
                        for (int i = 0; i < counter; i++)
                        {

                            packetList.Add(receivedPacket[i]);
                        }
                    }
                    else
                    {
                        for (int i = 17; i < counter; i++)
                        {
                            packetList.Add(receivedPacket[i]);
                        }
                    }

                    if (poslastpack == 0)
                    {
                        try
                        {
                            castSocket.Close();
                        }
                        catch
                        { }
                        return packetList.ToArray();

                    }

                }
                catch
                {
                    // Timeouts and any other receive or parse error end here and return the bytes
                    // gathered so far.
                    try { castSocket.Close(); }
                    catch { }
                    return packetList.ToArray();
                }



            }
        }

        /// <summary>
        /// Sends the current reply buffer to the printer from a fresh socket; all errors are
        /// ignored, so a failed reply does not affect SendPacket.
        /// </summary>
        private void SendResponse()
        {
            try
            {

                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { DontFragment = true };
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 3000);
                var ep = new IPEndPoint(IPAddress.Any, 0);
                socket.Bind(ep);
                var ipep = new IPEndPoint(IPAddress.Parse(_ip), 9300);

                socket.SendTo(_reponsePacket, _reponsePacket.Length, SocketFlags.None, ipep);

                socket.Close();

            }
            catch
            {

            }

        }

        #region CMDS

        /// <summary>
        /// Every command starts with the same eight bytes, 01 00 40 31 followed by four zeros, and
        /// each call returns a newly allocated array, so callers may modify the result.
        /// </summary>
        public static byte[] CMDGetModuleNMFIsIstalledSerieAntiga()
        {
            byte[] cmd = { 0x01,

                           0x00,
                           0x40, 0x31,

                           0x00, 0x00,
                           0x00, 0x00,

                           0xA5, 0x00, 0x05, 0x50, 0xE0, 0x21, 0x01, 0x82 };

            return cmd;
        }
        public static byte[] CMDGetModuleNMFIsIstalledSerieNova()
        {
            byte[] cmd = { 0x01,

                           0x00,
                           0x40, 0x31,

                           0x00, 0x00,
                           0x00, 0x00,


                           0xA5, 0x00, 0x06, 0x50, 0xE0, 0xD7, 0x00, 0x06, 0x39

                              
                         };

            return cmd;
        }
        public static byte[] CMDRequestDeviceCaracteristics()
        {
            byte[] cmd = { 0x01,

                           0x00,
                           0x40, 0x31,

                           0x00, 0x00,
                           0x00, 0x00,

                           0xA5, 0x00, 0x03, 0x50, 0x01, 0x00 };

            return cmd;
        }

        public static byte[] CMDSendQuery()
        {
            byte[] cmd = { 0x01,

                            0x00,
                            0x40, 0x31,
                            
                            0x00, 0x00,
                            0x00, 0x00,


                            0xa5, 0x00, 0x08, 0x50, 0x05, 0x02, 0xff, 0x00, 0x00, 0x00, 0x01 };

            return cmd;
        }

        public static byte[] CMDRequestPrinterStatistics()
        {
            byte[] cmd = { 0x01,

                            0x00,
                            0x40, 0x31,

                            0x00, 0x00,
                            0x00, 0x00,


                            0xa5, 0x00, 0x03, 0x50, 0x04, 0x0b };

            return cmd;
        }
        public static byte[] CMDRequestSuppliesStatus()
        {
            byte[] cmd = { 0x01,

                            0x00,
                            0x40, 0x31,

                            0x00, 0x00,
                            0x00, 0x00,

                            0xa5, 0x00, 0x04, 0x50, 0x04, 0x0c, 0x00 };

            return cmd;
        }

        public static byte[] CMDGetSupplyStatusT630()
        {

            byte[] serialCMD = { 0x01,

                                 0x00,
                                 0x40, 0x31,

                                 0x00, 0x00,
                                 0x00, 0x00,

                                 0xA5, 0x00, 0x5, 0x50, 0xE0, 0x07, 0x02, 0x01 };
            return serialCMD;
        }
        
        /// <summary>
        /// Differs from CMDGetSupplyStatusT630 only in its last byte.
        /// </summary>
        public static byte[] CMDAllSuppliesInformation_02()
        {
            byte[] serialCMD = { 0x01,

                                 0x00,
                                 0x40, 0x31,

                                 0x00, 0x00,
                                 0x00, 0x00,

                                 0xA5, 0x00, 0x5, 0x50, 0xE0, 0x07, 0x02, 0x00 };
            return serialCMD;
        }

        public static byte[] CMDSupplyInformation()
        {
            byte[] serialCMD = { 0x01,

                            0x00,
                            0x40, 0x31,

                            0x00, 0x00,
                            0x00, 0x00,

                            0xA5, 0x00, 0x08, 0x50, 0xE0, 0x21, 0x01, 0x00, 0x00, 0x01, 0x8, 0x00, 0x00 };


            return serialCMD;
        }
        #endregion


    }
}
