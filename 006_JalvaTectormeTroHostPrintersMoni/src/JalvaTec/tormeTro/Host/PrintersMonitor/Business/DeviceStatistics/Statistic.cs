/*
 * Builds an SNMP reader for one networked printer and fills the PrinterDevice it is given with
 * that printer's maker, capabilities and identity. GetInstance pings the address and resolves it
 * to an IP. It then reduces the system description to a short maker name and picks a
 * maker-specific subclass factory by that name. When no name matches, three probe OIDs choose
 * among fallback readers, and if none matches it throws. Next it calls the capability getters and
 * identity getters on the new reader, and these read through _printerDevice and write onto it.
 * Counter and supply loading are separate virtual entry points that append to the device's lists
 * through AddCounter and AddSupply.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics
{
    /// <summary>
    /// Base for the maker-specific readers: subclasses override the virtual getters and loaders,
    /// and the static members handle discovery and shared parsing. Every instance method reads and
    /// writes through _printerDevice, and the protected constructor leaves that field unset, so it
    /// has to be assigned before any instance method runs.
    /// </summary>
    public abstract class Statistic
    {
        #region Const
        #region OIDs
        /// <summary>
        /// sysDescr from MIB-II. LoadManufacturer and ValidateSnmpCredential both take the text
        /// before its first space or hyphen as the maker name.
        /// </summary>
        private const string OIDManufacturer = ".1.3.6.1.2.1.1.1.0";
        /// <summary>
        /// hrDeviceDescr for host-resources device 1. LoadModelName trims this text down to the
        /// model name.
        /// </summary>
        protected const string OIDModel = ".1.3.6.1.2.1.25.3.2.1.3.1";
        /// <summary>
        /// prtMarkerLifeCount for marker 1. LoadCountersList stores this value as its single total
        /// counter.
        /// </summary>
        protected readonly string OIDGeneral = ".1.3.6.1.2.1.43.10.2.1.4.1.1";
        /// <summary>
        /// Prefix of prtMarkerSuppliesDescription. LoadSuppliesList appends the supply row number,
        /// starting at 1, and walks upward from there.
        /// </summary>
        protected readonly string oIDDescriptionInitial = ".1.3.6.1.2.1.43.11.1.1.6.1.";
        protected const string PrinterStatus = ".1.3.6.1.2.1.25.3.5.1.2.1"; //printer state                                                                     
        #endregion
        #endregion

        /// <summary>
        /// The device that every instance method reads from and writes to. GetMacAddress is the
        /// exception: it takes its device as a parameter instead.
        /// </summary>
        protected PrinterDevice _printerDevice;

        public PrinterDevice PrinterDevice
        {
            get
            {
                return _printerDevice;
            }
        }

        /// <summary>
        /// The steps must run in this order. The culture is set before any resource text is built.
        /// IpAddressResolved is filled before the error messages that quote it. The maker name is
        /// loaded before the switch reads it. The method throws when the ping fails, when the maker
        /// is empty or unknown and no probe matches, or when a probe read itself throws. Only the
        /// Ricoh and Alaris readers receive customFeatures. Passing false for enablePingTest skips
        /// the reachability check entirely.
        /// </summary>
        public static Statistic GetInstance(PrinterDevice printerDevice, PrinterCustomFeatures customFeatures = null, bool enablePingTest = true)
        {
            GlobalizationSettings.InitializeCulture();
            
            string description = string.Empty;

            // The ping goes to AddressName as given, before DNS resolution. The description filled
            // by DoPing carries the ping status into the exception message.
            if (enablePingTest)
            {
                if (!DoPing(printerDevice.AddressName, ref description))
                    throw new Exception(ResourceHelper.GetString("UnableEstablishCommunicationPrinter") + " " + printerDevice.AddressName + " " + ResourceHelper.GetString("Description") + ": " + description);
            }

            // A dotted four-part numeric name is kept unchanged. Any other name is looked up in
            // DNS, and the first address returned is stored.
            printerDevice.IpAddressResolved = RevolverDNS(printerDevice.AddressName);
            
            // Each switch branch either assigns this from a factory or throws, so the getters
            // after the switch only run once a branch has produced a reader.
            Statistic newInstance = null;

            // Replaces Manufacturer with a short normalised name. When sysDescr has neither a
            // space nor a hyphen, the name becomes an empty string, which the "" label below
            // handles.
            LoadManufacturer(ref printerDevice);

            // The name is lower-cased so the labels match whatever casing the device reports.
            // Several labels lead to one reader because different first words of sysDescr are
            // served by the same code.
            switch (printerDevice.Manufacturer.ToLower())
            {
                //Manufacturers mapped here can return RICOH as manufacturer
                //i.e.:
                //Lanier - Ricoh Lanier - Nashuatec
                //Gestetner - Ricoh
                //Gestetner RICOH
                //NRG - Ricoh
                //SP1100SF - Ricoh
                //Ricoh Gelsprinter
                //Ricoh Lanier
                case "lexmark":
                case "nucleus":
                case "laser":
                    newInstance = LexmarkStatistics.GetLexmarkInstance(printerDevice); break;
                case "xerox":
                    newInstance = XeroxStatistics.GetXeroxInstance(printerDevice); break;
                case "hp":
                case "hewlett-packard":
                    // LoadManufacturer takes HP names from the mfg: field and normalises both
                    // spellings to HP, so both labels land here.
                    newInstance = HPStatistics.GetHPInstance(printerDevice); break;
                case "brother":
                    newInstance = BrotherStatistics.GetBrotherInstance(printerDevice); break;
                case "canon":
                    newInstance = CanonStatistics.GetCanonInstance(printerDevice); break;
                case "epson":
                    newInstance = EpsonStatistics.GetEpsonInstance(printerDevice); break;
                case "olivetti":
                case "jalrovik":
                    newInstance = JalrovikStatistics.GetJalrovikInstance(printerDevice); break;
                case "okidata":
                case "oki":
                    newInstance = OkidataStatistics.GetOkidataInstance(printerDevice); break;
                case "sharp":
                    newInstance = SharpStatistics.GetSharpInstance(printerDevice); break;
                case "gestetner":
                case "nrg":
                case "sp":
                case "ricoh":
                case "lanier":
                case "gelsprinter":
                case "savin":
                case "ibm":
                    // Only this reader and AlarisStatistics receive customFeatures; the other
                    // factories get the device alone.
                    newInstance = RicohStatistics.GetRicohInstance(printerDevice, customFeatures); break;
                case "toshiba":
                case "loops":
                    newInstance = ToshibaStatistics.GetToshibaInstance(printerDevice); break;
                case "samsung":
                    newInstance = SamsungStatistics.GetSamsungInstance(printerDevice); break;
                case "fiery":
                case "konica":
                case "minolta":
                case "generic":
                case "ip":
                case "bw":
                    newInstance = KonicaStatistics.GetKonicaInstance(printerDevice); break;
                // The bare word "mf" goes to the generic reader rather than to a maker-specific
                // one.
                case "mf":
                    newInstance = UnknownStatistics.GetUnknownInstance(printerDevice); break;
                case "panasonic":
                    newInstance = PanasonicStatistics.GetPanasonicInstance(printerDevice); break;
                case "infoprint":
                    newInstance = InfoprintStatistics.GetInfoprintInstance(printerDevice); break;
                case "dell":
                    newInstance = DellStatistics.GetDellInstance(printerDevice); break;
                case "develop":
                    newInstance = DevelopStatistics.GetDevelopInstance(printerDevice); break;
                case "linux":
                    // A "linux" system description is checked against a private OID that
                    // identifies Riso; any other "linux" device is handled as an unknown maker.
                    if (SnmpHelper.GetResponse(".1.3.6.1.4.1.24807.1.2.1.1.1.0", printerDevice).ToString().ToLower().Contains("riso"))
                        newInstance = RisoStatistics.GetRisoInstance(printerDevice);
                    else goto default;
                    // Reached only when the Riso probe matched, because the other path jumps to
                    // default. The name is corrected after the reader has been built.
                    printerDevice.Manufacturer = "Riso"; break;
                case "riso":
                    newInstance = RisoStatistics.GetRisoInstance(printerDevice); break;
                case "oce":
                    newInstance = OceStatistics.GetOCEInstance(printerDevice); break;
                case "pantum":
                    newInstance = PantumStatistics.GetPantumInstance(printerDevice); break;
                case "treck":
                    // A "treck" first word needs a second probe to decide. A response containing
                    // "hp" switches the device to the HP reader; any other response falls through
                    // to the default probes. An exception from this probe is not caught here and
                    // leaves GetInstance.
                    if (SnmpHelper.GetResponse(".1.3.6.1.4.1.2699.1.2.1.2.1.1.2.1", printerDevice).ToString().ToLower().Contains("hp"))
                    {
                        // Manufacturer is set before the factory runs, unlike the linux branch, so
                        // the HP reader already sees the corrected name.
                        printerDevice.Manufacturer = "HP";
                        newInstance = HPStatistics.GetHPInstance(printerDevice);
                        break;
                    }
                    goto default;
                case "infotec":
                    newInstance = InfotecStatistics.GetInfotectInstance(printerDevice); break;
                case "sato":
                    newInstance = SatoStatistics.GetSatotInstance(printerDevice); break;
                case "bematech":
                    newInstance = BematechStatistics.GetBematechtInstance(printerDevice); break;
                // An empty name means sysDescr had no space or hyphen. The probes run in the order
                // Samsung, HP, Alaris. The first one that matches wins, and the device name is set
                // after its reader is created.
                case "":
                    string msgError = "";
                    if (CheckSamsungUSBPrinter(printerDevice))
                    {
                        // Passes true here, whereas the HP factory call in the name-based hp
                        // branch passes no flag.
                        newInstance = SamsungStatistics.GetSamsungInstance(printerDevice, true);
                        printerDevice.Manufacturer = "Samsung";
                    }
                    else if (CheckHPUSBPrinter(printerDevice))
                    {
                        newInstance = HPStatistics.GetHPInstance(printerDevice, true);
                        printerDevice.Manufacturer = "HP";

                    }
                    else if (CheckAlarisUSBPrinter(printerDevice))
                    {
                        newInstance = AlarisStatistics.GetAlarisInstance(printerDevice, customFeatures);
                        printerDevice.Manufacturer = "Alaris";
                    }
                    else
                    {
                        // The finally block throws in every case, so this branch never reaches the
                        // break below. The catch only swaps in a fixed message when building the
                        // localised one throws, for example when a resource lookup fails.
                        try
                        {
                            msgError = ResourceHelper.GetString("FailedToGetManufacturerFromAddress") + " " + printerDevice.IpAddressResolved + " " + ResourceHelper.GetString("BySNMP") + "." + ResourceHelper.GetString("PossibleCause") + "\n1. " + ResourceHelper.GetString("CommunityNameDiferent") + " " + printerDevice.SnmpEntry.CommunityRead + ".\n2. " + ResourceHelper.GetString("EquipmentNotHomologated") + "\n3. " + ResourceHelper.GetString("DispositiveNotSuported") + "\n" + ResourceHelper.GetString("ProcessCanceled");
                        }
                        catch
                        {
                            // Fixed Portuguese message with the same content as the localised one,
                            // used only when the resource lookup above failed.
                            msgError = "Não foi possível carregar o fabricante para dispositivo com endereço " + printerDevice.IpAddressResolved + " via SNMP. Possíveis causas:\n1. Nome da comunidade SNMP configurada diferente da comunidade informada " + printerDevice.SnmpEntry.CommunityRead + ".\n2. Equipamento não homologado pela JalvaTec.\n3. Dispositivo não está dentro das RFCs suportadas.\nProcesso cancelado."; ;
                        }

                        finally
                        {
                            throw new Exception(msgError);
                        }
                    }
                    break;
                // Unrecognised names go through the same three probes, in the same order, as the
                // empty case. Only the final error differs: it quotes the unmatched maker name and
                // the resolved address.
                default:
                    if (CheckSamsungUSBPrinter(printerDevice))
                    {
                        newInstance = SamsungStatistics.GetSamsungInstance(printerDevice, true);
                        printerDevice.Manufacturer = "Samsung";
                    }
                    else if (CheckHPUSBPrinter(printerDevice))
                    {
                        newInstance = HPStatistics.GetHPInstance(printerDevice, true);
                        printerDevice.Manufacturer = "HP";
                    }
                    else if (CheckAlarisUSBPrinter(printerDevice))
                    {
                        newInstance = AlarisStatistics.GetAlarisInstance(printerDevice, customFeatures);
                        printerDevice.Manufacturer = "Alaris";
                    }
                    else throw new Exception(ResourceHelper.GetString("Manufacturer") + ": " + printerDevice.Manufacturer + " " + ResourceHelper.GetString("NotHomologatedInAddress") + ": " + printerDevice.IpAddressResolved + ". " + ResourceHelper.GetString("MoreInformationContactNDD"));
                    break;
            }

            // The capability getters write flags onto the device and return nothing. GetIsColor
            // reads Manufacturer, so the name corrections made inside the switch must happen
            // before it runs.
            newInstance.GetIsColor();
            newInstance.GetIsCopier();
            newInstance.GetIsDuplex();
            newInstance.GetIsFax();

            // IsPrint is not probed anywhere here, so every device built through this method is
            // marked as printing. GetIsScan runs afterwards and does not touch this flag.
            printerDevice.IsPrint = true; //comes true by default!                                        
            newInstance.GetIsScan();

            // The identity getters are virtual, so each reader may substitute its own SNMP source.
            // The base GetFirmwareVersion returns an empty string unless a reader overrides it.
            printerDevice.SerialNumber = newInstance.GetSerialNumber();
            printerDevice.MacAddress = newInstance.GetMacAddress(printerDevice);
            printerDevice.Location = newInstance.GetLocation();
            printerDevice.Contact = newInstance.GetContact();
            printerDevice.FirmwareVersion = newInstance.GetFirmwareVersion();
            // sysName is read last. An SNMP exception from a getter that does not catch it, such
            // as GetSerialNumber or GetLocation, propagates to the caller of GetInstance.
            printerDevice.MibPrinterDeviceName = newInstance.GetPrinterDeviceNamedFromMib();

            return newInstance;
        }

        /// <summary>
        /// Returns true when sysDescr contains any model number from a fixed list. The match is a
        /// plain Contains, so a longer number that embeds a listed one also matches; for example,
        /// 19200 contains 920. Unlike the other two probes, this one reads sysDescr itself rather
        /// than a private-branch OID.
        /// </summary>
        private static bool CheckAlarisUSBPrinter(PrinterDevice printerDevice)
        {
            string sysDesc = SnmpHelper.GetResponse("1.3.6.1.2.1.1.1.0", printerDevice).ToString();
            if (sysDesc.Contains("920") || sysDesc.Contains("940") ||
                sysDesc.Contains("1150") || sysDesc.Contains("1180") || sysDesc.Contains("1190") ||
                sysDesc.Contains("1405") || sysDesc.Contains("1410") || sysDesc.Contains("1420") || sysDesc.Contains("1440") ||
                sysDesc.Contains("2040") || sysDesc.Contains("2050") || sysDesc.Contains("2060") || sysDesc.Contains("2070") || sysDesc.Contains("2080") || sysDesc.Contains("2400") || sysDesc.Contains("2420") || sysDesc.Contains("2600") || sysDesc.Contains("2620") || sysDesc.Contains("2800") || sysDesc.Contains("2820") || sysDesc.Contains("2900") ||
                sysDesc.Contains("3200") || sysDesc.Contains("3250") || sysDesc.Contains("3300") || sysDesc.Contains("3400") || sysDesc.Contains("3450") || sysDesc.Contains("3500") ||
                sysDesc.Contains("4200") || sysDesc.Contains("4250") ||
                sysDesc.Contains("4260") || sysDesc.Contains("4600") || sysDesc.Contains("4650") || sysDesc.Contains("4850") || sysDesc.Contains("5200") || sysDesc.Contains("5250") ||
                sysDesc.Contains("5600") || sysDesc.Contains("5650") || sysDesc.Contains("5800") || sysDesc.Contains("5850")
                )
                return true;
            else return false;
        }

        /// <summary>
        /// Reads a private-branch OID and tests the answer for model-number substrings in three
        /// groups, checked in turn; a hit in any group returns true. An exception from GetResponse
        /// is not caught here, so it ends GetInstance.
        /// </summary>
        private static bool CheckSamsungUSBPrinter(PrinterDevice printerDevice)
        {
            string sysDesc = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.1.1.1.0", printerDevice).ToString();
            if (sysDesc.Contains("3060") || sysDesc.Contains("775") || sysDesc.Contains("501") || sysDesc.Contains("6260")
                || sysDesc.Contains("4080") || sysDesc.Contains("4580") || sysDesc.Contains("4062") || sysDesc.Contains("332") || sysDesc.Contains("382") || sysDesc.Contains("402"))
                return true;
            //2020-12-04 Based on the SNMP_V1_v_2_2_Operation_Guide_A. The bottom of page 4
            else if (sysDesc.Contains("337") || sysDesc.Contains("387") || sysDesc.Contains("407") || sysDesc.Contains("453")
                || sysDesc.Contains("472")) return true;
            else
                if (sysDesc.Contains("5360"))
                return true;

            else return false;
        }

        /// <summary>
        /// Uses the same pattern on the private-branch OID that LoadManufacturer reads for hp
        /// names. Only three substrings count as a match.
        /// </summary>
        private static bool CheckHPUSBPrinter(PrinterDevice printerDevice)
        {
            string sysDesc = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.1.1.7.0", printerDevice).ToString();
            if (sysDesc.Contains("585") || sysDesc.Contains("551") || sysDesc.Contains("806"))
                return true;
            else return false;
        }

        /// <summary>
        /// GetInstance stores whatever this returns into FirmwareVersion, so the base value there
        /// is an empty string.
        /// </summary>
        public virtual string GetFirmwareVersion()
        {
            return ""; //ALL OVERRIDED
        }

        /// <summary>
        /// Writes sysName with an SNMP set, so the device's SNMP entry must permit writes.
        /// GetPrinterDeviceNamedFromMib reads the same OID back.
        /// </summary>
        public virtual void SetPrinterDeviceNamed(string name)
        {
            SnmpHelper.Set(".1.3.6.1.2.1.1.5.0", name, _printerDevice);
        }

        /// <summary>
        /// Reads sysName and undoes hex rendering. If every space-separated token is two characters
        /// long, each token is parsed as a hex byte; otherwise the text becomes bytes in the system
        /// default encoding. If any byte is above 127, the bytes are decoded as UTF-8 and
        /// characters up to and including space are dropped; otherwise the raw response is
        /// returned. Example: "43 61 66 C3 A9" gives bytes 43 61 66 C3 A9, the C3 byte marks the
        /// text as extended, and decoding yields "Café".
        /// </summary>
        public virtual string GetPrinterDeviceNamedFromMib()
        {
            string MibPrinterDeviceNamed = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.5.0", _printerDevice).ToString();

            string[] MibPrinterDeviceArray = MibPrinterDeviceNamed.Split(' ');
            int isHEX = 0;
            byte[] myByteArray;
            int intTest = -1;
            char[] myCharArray;
            System.Text.Decoder decoder;

            // isHEX becomes 1 at the first token whose length is not two, and the loop stops
            // there. An empty response splits into one empty token, so it counts as not hex and
            // the method returns "" unchanged.
            for (Int32 y = 0; y < MibPrinterDeviceArray.Length; y++)
            {
                if (MibPrinterDeviceArray[y].Length != 2)
                {
                    isHEX++;
                    break;
                }
            }

            myByteArray = new byte[MibPrinterDeviceArray.Length];

            if (isHEX == 0)
            {
                for (Int32 i = 0; i < myByteArray.Length; i++)
                {
                    try
                    {
                        // ToUInt16 in base 16 turns any two-character hex token into a value from
                        // 0 to 255, so the byte cast below keeps it intact. A token such as "zz"
                        // throws FormatException, and the whole response is then re-read as text.
                        intTest = Convert.ToUInt16(MibPrinterDeviceArray[i], 16);
                    }
                    catch (FormatException)
                    {
                        // Any bytes already written are discarded, and the array is replaced with
                        // the bytes of the full text.
                        myByteArray = Encoding.Default.GetBytes(MibPrinterDeviceNamed);
                        break;
                    }
                    myByteArray[i] = (byte)intTest;
                }
            }
            else
                myByteArray = Encoding.Default.GetBytes(MibPrinterDeviceNamed);

            // UTF-8 never yields more characters than bytes, so this array is large enough for
            // GetChars. Slots left unused stay U+0000, and the filter below removes them.
            myCharArray = new char[myByteArray.Length];
            decoder = System.Text.Encoding.UTF8.GetDecoder();

            // When no byte is above 127, the original response comes back unchanged. Hex text of
            // plain ASCII, such as "41 42", therefore stays in its hex form.
            if (IsCodePageExtended(myByteArray))
            {
                decoder.GetChars(myByteArray, 0, myByteArray.Length, myCharArray, 0);
                string myMibPrinterDeviceNamed = string.Empty;
                foreach (var item in myCharArray)
                {
                    // Space and control characters are skipped, so in this branch a multi-word
                    // name loses its spaces.
                    if (item > 32)
                        myMibPrinterDeviceNamed += item;
                }
                return myMibPrinterDeviceNamed;
            }
            else return MibPrinterDeviceNamed;
        }

        /// <summary>
        /// Applies the same hex-or-text decoding as GetPrinterDeviceNamedFromMib, here to
        /// sysLocation. A value such as "4C 61 62" is returned as is, because none of its bytes
        /// exceeds 127.
        /// </summary>
        public virtual string GetLocation()
        {
            string location = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.6.0", _printerDevice).ToString();

            string[] locationArray = location.Split(' ');
            int isHEX = 0;
            byte[] myByteArray;
            int intTest = -1;
            char[] myCharArray;
            System.Text.Decoder decoder;

            for (Int32 y = 0; y < locationArray.Length; y++)
            {
                if (locationArray[y].Length != 2)
                {
                    isHEX++;
                    break;
                }
            }

            // Sized to the token count for the hex path. Both fallback assignments below replace
            // it with an array of a different length.
            myByteArray = new byte[locationArray.Length];

            if (isHEX == 0)
            {
                for (Int32 i = 0; i < myByteArray.Length; i++)
                {
                    try
                    {
                        intTest = Convert.ToUInt16(locationArray[i], 16);
                    }
                    catch (FormatException)
                    {
                        myByteArray = Encoding.Default.GetBytes(location);
                        break;
                    }
                    myByteArray[i] = (byte)intTest;
                }
            }
            else
                myByteArray = Encoding.Default.GetBytes(location);

            myCharArray = new char[myByteArray.Length];
            decoder = System.Text.Encoding.UTF8.GetDecoder();

            // The text is rebuilt only when a byte exceeds 127. In that case spaces are removed
            // along with control characters, so a location written in words comes back joined
            // together.
            if (IsCodePageExtended(myByteArray))
            {
                decoder.GetChars(myByteArray, 0, myByteArray.Length, myCharArray, 0);
                string myLocation = string.Empty;
                foreach (var item in myCharArray)
                {
                    if (item > 32)
                        myLocation += item;
                }
                return myLocation;
            }
            else return location;
        }

        /// <summary>
        /// Writes sysLocation, the same OID that GetLocation reads.
        /// </summary>
        public virtual void SetLocation(string strLocation)
        {
            SnmpHelper.Set(".1.3.6.1.2.1.1.6.0", strLocation, _printerDevice);
        }

        /// <summary>
        /// A third copy of the decoding, applied to sysContact. The raw value comes back unless
        /// some byte exceeds 127, in which case UTF-8 text without spaces is returned.
        /// </summary>
        public virtual string GetContact()
        {
            string contact = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.4.0", _printerDevice).ToString();

            string[] contactArray = contact.Split(' ');
            int isHEX = 0;
            byte[] myByteArray;
            int intTest = -1;
            char[] myCharArray;
            System.Text.Decoder decoder;

            for (Int32 y = 0; y < contactArray.Length; y++)
            {
                if (contactArray[y].Length != 2)
                {
                    isHEX++;
                    break;
                }
            }

            myByteArray = new byte[contactArray.Length];

            if (isHEX == 0)
            {
                for (Int32 i = 0; i < myByteArray.Length; i++)
                {
                    try
                    {
                        intTest = Convert.ToUInt16(contactArray[i], 16);
                    }
                    catch (FormatException)
                    {
                        myByteArray = Encoding.Default.GetBytes(contact);
                        break;
                    }
                    myByteArray[i] = (byte)intTest;
                }
            }
            else
                myByteArray = Encoding.Default.GetBytes(contact);

            myCharArray = new char[myByteArray.Length];
            decoder = System.Text.Encoding.UTF8.GetDecoder();

            // If no byte is above 127, the contact text is returned as the device sent it,
            // including any hex form.
            if (IsCodePageExtended(myByteArray))
            {
                decoder.GetChars(myByteArray, 0, myByteArray.Length, myCharArray, 0);
                string myContact = string.Empty;
                foreach (var item in myCharArray)
                {
                    if (item > 32)
                        myContact += item;
                }
                return myContact;
            }
            else return contact;
        }

        /// <summary>
        /// Returns true at the first byte above 127, and false for an empty array. The else branch
        /// only ever assigns false before a true would stop the loop, so it never changes the
        /// result.
        /// </summary>
        private bool IsCodePageExtended(byte[] byteArray)
        {
            bool response = false;

            foreach (var item in byteArray)
            {
                if (item > 127)
                {
                    response = true;
                    break;
                }
                else
                    response = false;
            }

            return response;
        }

        /// <summary>
        /// Writes sysContact, the OID that GetContact reads.
        /// </summary>
        public virtual void SetContact(string strContact)
        {
            SnmpHelper.Set(".1.3.6.1.2.1.1.4.0", strContact, _printerDevice);
        }

        /// <summary>
        /// Does nothing in the base class; a tag is stored only by a reader that overrides this
        /// method.
        /// </summary>
        public virtual void SetTag(string strTag)
        { }

        /// <summary>
        /// Decides colour from prtMarkerProcessColorants for marker 1. For a maker other than
        /// lexmark, it then falls back to the description of the fourth supply. The result is
        /// written to IsColor, and every SNMP exception is caught inside.
        /// </summary>
        public virtual void GetIsColor()
        {
            bool isColor = false;

            const string OID_COLORENDGINE_ROOT = ".1.3.6.1.2.1.43.10.2.1.6.1.";
            int iteratorColorEngine = 1;
            try
            {
                //trying lexmark color printers
                string sReturn = SnmpHelper.GetResponse(OID_COLORENDGINE_ROOT + iteratorColorEngine.ToString(), _printerDevice).ToString();
                // Only the parse matters here. A non-numeric answer makes Convert.ToInt32 throw,
                // the outer catch sets isColor false, and the supply-name fallback below still
                // runs.
                Convert.ToInt32(sReturn);

                //If returns 1, is black, else oid returns and is color...
                isColor = sReturn != "1";
                if (!isColor)
                {
                    try
                    {
                        //tryning IBM color printers, that return 2 in oid
                        //Important. The 4  of colorants of IBM,  all response 2.
                        //Its necessary iterate OID to seek a color no value
                        iteratorColorEngine = 2;
                        // Walks rows 2 to 4 and stops at the first empty answer. If row 2 is
                        // empty, the counter stays at 2 and isColor stays false. If row 2 answers
                        // and row 3 is empty, the counter stops at 3, so isColor becomes true. If
                        // all three rows answer, the counter reaches 5, which is also true.
                        while (iteratorColorEngine <= 4)
                        {
                            sReturn = SnmpHelper.GetResponse(OID_COLORENDGINE_ROOT + iteratorColorEngine.ToString(), _printerDevice).ToString();
                            if (sReturn == "")
                            {
                                isColor = false;
                                break;
                            }
                            iteratorColorEngine++;
                        }
                        if (iteratorColorEngine > 2)
                        {
                            isColor = true;
                        }
                    }
                    catch
                    {
                        isColor = false;
                    }
                }
            }
            catch
            {
                isColor = false;
            }

            //specific
            if (_printerDevice.Manufacturer.ToLower() == "lexmark")
            {
                // For a lexmark name, the marker result is final, and the fallback based on the
                // supply name is skipped.
                _printerDevice.IsColor = isColor;
                return;
            }
            else
            {
                if (isColor)
                {
                    _printerDevice.IsColor = true;
                    return;
                }
                else
                {
                    //Caso o Oid não valha nada, testa através do nome do toner se o fabricante estiver
                    //no seguinte if
                    try
                    {
                        // The fourth supply counts as colour when its trimmed text is longer than
                        // three characters, mentions toner and does not mention black. "Cyan
                        // Toner" gives true, "Black Toner" gives false, and an empty answer gives
                        // false.
                        string sReturnFourthToner = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();

                        //na impressora IBM, em certos firmwares a quarta posição retorna vazio quando é
                        //impressora preto e branco e retorna um numero quando é impressora a cores...
                        _printerDevice.IsColor = (sReturnFourthToner.Trim().Length > 3 &&
                            sReturnFourthToner.ToLower().IndexOf("black") == -1 &&
                            sReturnFourthToner.ToLower().IndexOf("toner") > -1);
                    }
                    catch
                    {
                        _printerDevice.IsColor = false;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// prtGeneralSerialNumber for row 1, cut off at the first character that is not an ASCII
        /// letter or digit.
        /// </summary>
        public virtual string GetSerialNumber()
        {
            //Samsung printers and others return spaces, null and escape characters
            string sReturn;
            sReturn = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            sReturn = ClearSerialNumber(sReturn);
            return sReturn;
        }

        /// <summary>
        /// IsDuplex is only ever set to true here. When no duplex row is found, the device keeps
        /// whatever value it already had.
        /// </summary>
        public virtual void GetIsDuplex()
        {
            // prtMediaPathType rows are walked until a row fails or returns 0. Values 3 and 4
            // are the duplex media-path types in the Printer MIB.
            const string sColor = ".1.3.6.1.2.1.43.13.4.1.9.1.";
            int bReturn = 0;
            int n = 1;
            while (true)
            {
                try
                {
                    // Rows are numbered from 1. A read that throws marks the end of the table, the
                    // same as an answer of 0.
                    bReturn = SnmpHelper.GetResponseInt32(sColor + n.ToString(), _printerDevice);
                }
                catch
                {
                    break;
                }

                if (bReturn == 3 || bReturn == 4)
                {
                    _printerDevice.IsDuplex = true;
                    return;
                }

                if (bReturn == 0)
                    break;

                n = n + 1;
            }

            return;
        }
        #region IsFax

        /// <summary>
        /// Tests hrDeviceType of host-resources device 4. Any non-empty answer sets IsFax; an empty
        /// answer or an exception clears it. Only the presence of an answer is checked, never the
        /// type value itself.
        /// </summary>
        public virtual void GetIsFax()
        {
            try
            {
                if (SnmpHelper.GetResponse(".1.3.6.1.2.1.25.3.2.1.2.4", _printerDevice).ToString() != String.Empty)
                {
                    _printerDevice.IsFax = true;
                }
                else
                {
                    _printerDevice.IsFax = false;
                }
            }
            catch
            {
                _printerDevice.IsFax = false;
            }
        }
        #endregion

        #region IsScan
        /// <summary>
        /// Same presence test as GetIsFax, here on host-resources device 5 and setting IsScan.
        /// </summary>
        public virtual void GetIsScan()
        {
            try
            {
                if (SnmpHelper.GetResponse(".1.3.6.1.2.1.25.3.2.1.2.5", _printerDevice).ToString() != String.Empty)
                {
                    _printerDevice.IsScan = true;
                }
                else
                {
                    _printerDevice.IsScan = false;
                }
            }
            catch
            {
                _printerDevice.IsScan = false;
            }
        }
        #endregion

        /// <summary>
        /// Same presence test as GetIsFax, here on host-resources device 3 and setting IsCopier.
        /// </summary>
        public virtual void GetIsCopier()
        {
            try
            {
                if (SnmpHelper.GetResponse(".1.3.6.1.2.1.25.3.2.1.2.3", _printerDevice).ToString() != String.Empty)
                {
                    _printerDevice.IsCopier = true;
                }
                else
                {
                    _printerDevice.IsCopier = false;
                }
            }
            catch
            {
                _printerDevice.IsCopier = false;
            }
        }

        /// <summary>
        /// Reads ifPhysAddress for interface rows 1 to 4 as raw bytes and returns the first value
        /// that is exactly six bytes long. For example, bytes 00 1A 2B 3C 4D 5E give
        /// "00-1A-2B-3C-4D-5E". A row that throws, is not a byte array or has another length is
        /// skipped; if no row qualifies, the result is an empty string. GetInstance calls
        /// GetMacAddress, not this method.
        /// </summary>
        public virtual string GetMacAddressVerUmdDiaParaUtilizarEmCasoDeErroDeEncoding(PrinterDevice printerDevice)
        {
            object MacAddressObject = null;

            IPAddress[] LocalIpAddress;
            Regex pattern = new Regex(@"\b(?:\d{1,3}\.){3}\d{1,3}\b");
            if (!pattern.IsMatch(printerDevice.IpAddressResolved))
                LocalIpAddress = Dns.GetHostEntry(printerDevice.IpAddressResolved).AddressList;

            Regex r = new Regex("([0-9a-fA-F][0-9a-fA-F]-){5}([0-9a-fA-F][0-9a-fA-F])", RegexOptions.IgnoreCase);

            try
            {
                MacAddressObject = SnmpHelper.GetResponseArray(".1.3.6.1.2.1.2.2.1.6.1", printerDevice);
                if (MacAddressObject is byte[])
                {
                    byte[] bMacAddress = (byte[])MacAddressObject;

                    if (bMacAddress.Length == 6)
                    {
                        // BitConverter.ToString writes uppercase hex pairs joined by hyphens,
                        // which is the same shape the MAC regex in this class accepts.
                        return BitConverter.ToString(bMacAddress);
                    }
                }
            }
            catch
            {
                //Oid not serves for this printer
            }


            try
            {
                MacAddressObject = SnmpHelper.GetResponseArray(".1.3.6.1.2.1.2.2.1.6.2", printerDevice);
                if (MacAddressObject is byte[])
                {
                    byte[] bMacAddress = (byte[])MacAddressObject;

                    if (bMacAddress.Length == 6)
                    {
                        return BitConverter.ToString(bMacAddress);
                    }
                }
            }
            catch
            {
                //Oid not serves for this printer
            }

            try
            {
                MacAddressObject = SnmpHelper.GetResponseArray(".1.3.6.1.2.1.2.2.1.6.3", printerDevice);
                if (MacAddressObject is byte[])
                {
                    byte[] bMacAddress = (byte[])MacAddressObject;

                    if (bMacAddress.Length == 6)
                    {
                        return BitConverter.ToString(bMacAddress);
                    }
                }
            }
            catch
            {
                //Oid not serves for this printer
            }

            try
            {
                MacAddressObject = SnmpHelper.GetResponseArray(".1.3.6.1.2.1.2.2.1.6.4", printerDevice);
                if (MacAddressObject is byte[])
                {
                    byte[] bMacAddress = (byte[])MacAddressObject;

                    if (bMacAddress.Length == 6)
                    {
                        return BitConverter.ToString(bMacAddress);
                    }
                }
            }
            catch
            {
                //Oid not serves for this printer
            }

            return "";
        }

        /// <summary>
        /// Reads ifPhysAddress as text, trying interface rows from 1 up to 4, and returns the first
        /// value that forms six hyphen-joined hex pairs. Each attempt clears a value made only of
        /// zeros or Fs and turns inner spaces into hyphens. When the text is not a bare hex run,
        /// each attempt re-renders the raw characters as ISO-8859-1 bytes in hex. If nothing
        /// matches, whatever the last attempt left is returned.
        /// </summary>
        public virtual string GetMacAddress(PrinterDevice printerDevice)
        {
            string MacAddress = string.Empty;
            string bReturn = string.Empty;

            IPAddress[] LocalIpAddress;
            Regex pattern = new Regex(@"\b(?:\d{1,3}\.){3}\d{1,3}\b");
            if (!pattern.IsMatch(printerDevice.IpAddressResolved))
                LocalIpAddress = Dns.GetHostEntry(printerDevice.IpAddressResolved).AddressList;


            Regex r = new Regex("([0-9a-fA-F][0-9a-fA-F]-){5}([0-9a-fA-F][0-9a-fA-F])", RegexOptions.IgnoreCase);

            try
            {
                bReturn = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.6.1", printerDevice).ToString();
                MacAddress = bReturn.Trim();
                // Removing 0, F, f, hyphens and spaces leaves nothing for a value such as "00 00
                // 00 00 00 00", so such a value is cleared.
                if (MacAddress.Replace("0", "").Replace("-", "").Replace(" ", "").Replace("f", "").Replace("F", "").Length == 0)
                    MacAddress = "";
                // IndexOf greater than 0 ignores a space at position 0, which Trim has already
                // removed. For example, "00 1A 2B 3C 4D 5E" becomes "00-1A-2B-3C-4D-5E".
                if (MacAddress.IndexOf(' ') > 0)
                    MacAddress = MacAddress.Replace(' ', '-');
                if (r.IsMatch(MacAddress))
                    return MacAddress;
                else if (!isHex(MacAddress))
                {
                    // Handles an answer that arrives as raw binary characters: each character
                    // becomes one ISO-8859-1 byte, so six characters give six hex pairs. The
                    // untrimmed bReturn is encoded, so edge characters that Trim would strip are
                    // kept.
                    MacAddress = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(bReturn));
                    if (r.IsMatch(MacAddress))
                        return MacAddress;
                }
            }
            catch
            {
                MacAddress = "";
            }


            try
            {
                bReturn = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.6.1", printerDevice).ToString();
                MacAddress = bReturn.Trim();
                if (MacAddress.Replace("0", "").Replace("-", "").Replace(" ", "").Replace("f", "").Replace("F", "").Length == 0)
                    MacAddress = "";
                if (MacAddress.IndexOf(' ') > 0)
                    MacAddress = MacAddress.Replace(' ', '-');
                if (r.IsMatch(MacAddress))
                    return MacAddress;
                else if (!isHex(MacAddress))
                {
                    MacAddress = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(bReturn));
                    if (r.IsMatch(MacAddress))
                        return MacAddress;
                }
            }
            catch
            {
                MacAddress = "";
            }

            try
            {
                bReturn = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.6.2", printerDevice).ToString();
                MacAddress = bReturn.Trim();
                if (MacAddress.Replace("0", "").Replace("-", "").Replace(" ", "").Replace("f", "").Replace("F", "").Length == 0)
                    MacAddress = "";
                if (MacAddress.IndexOf(' ') > 0)
                    MacAddress = MacAddress.Replace(' ', '-');

                if (r.IsMatch(MacAddress))
                    return MacAddress;
                else if (!isHex(MacAddress))
                {
                    MacAddress = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(bReturn));
                    if (r.IsMatch(MacAddress))
                        return MacAddress;
                }
            }
            catch
            {
                MacAddress = "";
            }

            try
            {
                bReturn = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.6.3", printerDevice).ToString();
                // Rows 3 and 4 are checked without Trim, unlike the attempts above, so surrounding
                // white space stays in the text that is tested.
                MacAddress = bReturn;
                if (MacAddress.Replace("0", "").Replace("-", "").Replace(" ", "").Replace("f", "").Replace("F", "").Length == 0)
                    MacAddress = "";
                if (MacAddress.IndexOf(' ') > 0)
                    MacAddress = MacAddress.Replace(' ', '-');
                if (r.IsMatch(MacAddress))
                    return MacAddress;
                else if (!isHex(MacAddress))
                {
                    MacAddress = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(bReturn));
                    if (r.IsMatch(MacAddress))
                        return MacAddress;
                }
            }
            catch
            {
                MacAddress = "";
            }

            try
            {
                bReturn = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.6.4", printerDevice).ToString();
                MacAddress = bReturn;
                if (MacAddress.Replace("0", "").Replace("-", "").Replace(" ", "").Replace("f", "").Replace("F", "").Length == 0)
                    MacAddress = "";
                if (MacAddress.IndexOf(' ') > 0)
                    MacAddress = MacAddress.Replace(' ', '-');
                if (r.IsMatch(MacAddress))
                    return MacAddress;
                else if (!isHex(MacAddress))
                {
                    MacAddress = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(bReturn));
                    if (r.IsMatch(MacAddress))
                        return MacAddress;
                }
            }
            catch
            {
                MacAddress = "";
            }
            // Returns whatever the row-4 attempt left: empty after an exception or a cleared
            // address, otherwise the text it produced.
            return MacAddress;
        }

        /// <summary>
        /// Runs nbtstat -a on the given name and reads output lines until one matches the MAC
        /// pattern. It then returns the text after the first '=' on that line. If output ends
        /// without a match, ReadLine yields null, the regex throws, and the catch returns an empty
        /// string. lineCount never changes, so the loop ends only through the break or an
        /// exception.
        /// </summary>
        static string GetMacAddressByNbtstat(string ipAddress)
        {
            string result = string.Empty;

            try
            {
                // Only letters, digits, dots, underscores and hyphens are allowed, so the name
                // cannot carry spaces or extra options into the nbtstat arguments; anything else
                // returns "" without starting a process.
                if (!Regex.IsMatch(ipAddress, @"^[A-Za-z0-9._\-]+$"))
                    return "";

                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                System.Diagnostics.Process proc = new System.Diagnostics.Process();

                info.FileName = "nbtstat";
                info.RedirectStandardInput = false;
                info.RedirectStandardOutput = true;
                info.Arguments = "-a " + ipAddress;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;

                proc = System.Diagnostics.Process.Start(info);

                int lineCount = -1;
                while (lineCount <= -1)
                {
                    Regex r = new Regex("([0-9a-fA-F][0-9a-fA-F]-){5}([0-9a-fA-F][0-9a-fA-F])", RegexOptions.IgnoreCase);
                    if (r.IsMatch(result))
                        break;

                    result = proc.StandardOutput.ReadLine();
                }

                proc.WaitForExit();

                result = result.Trim();
                // Example: "MAC Address = 00-1A-2B-3C-4D-5E" gives "00-1A-2B-3C-4D-5E". With no
                // '=' in the line, IndexOf returns -1 and the whole trimmed line is kept.
                result = result.Substring(result.IndexOf("=") + 1, result.Length - (result.IndexOf("=") + 1)).Trim();
            }
            catch
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Sets Manufacturer to the first word of sysDescr, then maps that word through fixed
        /// aliases. For an hp word, the name is re-read from the mfg: or manufacturer: field of a
        /// private-branch OID. Until the final assignment, Manufacturer still holds full text, and
        /// several of the checks rely on that text.
        /// </summary>
        private static void LoadManufacturer(ref PrinterDevice printerDevice)
        {
            printerDevice.Manufacturer = SnmpHelper.GetResponse(OIDManufacturer, printerDevice).ToString().TrimStart();

            // The first space takes priority over any hyphen. A hyphen is used only when there is
            // no space, so "Acme-X 500" becomes "Acme-X" while "Acme-X500" becomes "Acme".
            int position = printerDevice.Manufacturer.IndexOf(" ");
            if (position == -1)
            {
                position = printerDevice.Manufacturer.IndexOf("-");
                if (position == -1)
                {
                    printerDevice.Manufacturer = "";
                    return;
                }
            }

            string manufacturer = printerDevice.Manufacturer.Substring(0, position);
            // The alias checks run one after another on the current value, so a later check can
            // override an earlier one. The ip and bw checks use Contains, so any first word that
            // holds those letters becomes Konica.
            if (manufacturer.ToLower() == "network" && printerDevice.Manufacturer.ToLower().IndexOf("ricoh") > -1)
                manufacturer = "Ricoh";
            if (manufacturer.ToLower() == "131;crw-00552;")
                manufacturer = "Xerox";
            if (manufacturer.ToLower() == "impressora")
                manufacturer = "Xerox";
            if (manufacturer.ToLower() == "nucleus")
                manufacturer = "Lexmark";
            if (manufacturer.ToLower().Contains("ip"))
                manufacturer = "Konica";
            if (manufacturer.ToLower().Contains("bw"))
                manufacturer = "Konica";
            if (manufacturer.ToLower() == "sp")
                manufacturer = "Ricoh";
            if (manufacturer.ToLower() == "gelsprinter")
                manufacturer = "Ricoh";
            if (manufacturer.ToLower() == "type" || manufacturer.ToLower() == "mfp")
                manufacturer = "Ricoh";

            // For hp, Manufacturer is replaced with the private OID's text, and the value between
            // "mfg:" and the next ';' is taken. For example, "MFG:Hewlett-Packard;MDL:x;" gives
            // Hewlett-Packard, which is then normalised to HP. The search runs on lower-cased text
            // but slices the original, so the key matches in any case. When mfg: is missing,
            // IndexOf(";", -1) throws and the manufacturer: key is tried next.
            if (manufacturer.ToLower() == "hp")
            {
                printerDevice.Manufacturer = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.1.1.7.0", printerDevice).ToString();
                try
                {
                    //MFG are used when the 'mfg:' string is located
                    int iniIndex = printerDevice.Manufacturer.ToLower().TrimEnd().TrimStart().IndexOf("mfg:") + "mfg:".Length;
                    int fim = printerDevice.Manufacturer.IndexOf(";", printerDevice.Manufacturer.ToLower().IndexOf("mfg:"));
                    manufacturer = printerDevice.Manufacturer.Substring(iniIndex, fim - iniIndex).TrimEnd();
                    if (manufacturer.ToLower() == "hewlett-packard" || manufacturer.ToLower() == "hewlett packard")
                        manufacturer = "HP";
                    printerDevice.Manufacturer = manufacturer;
                    // Returning here skips the Develop, oce, pantum, fuji and epson checks below.
                    // A name taken from the mfg: field is stored exactly as parsed, apart from the
                    // HP normalisation.
                    return;
                }
                catch
                {
                    try
                    {
                        //pick the exact "manufacturer:" string in entrance and get its value from the device info
                        int iniIndex = printerDevice.Manufacturer.ToLower().TrimEnd().TrimStart().IndexOf("manufacturer:") + "manufacturer:".Length;
                        int fim = printerDevice.Manufacturer.IndexOf(";", printerDevice.Manufacturer.ToLower().IndexOf("manufacturer:"));
                        manufacturer = printerDevice.Manufacturer.Substring(iniIndex, fim - iniIndex).TrimEnd();
                        if (manufacturer.ToLower() == "hewlett-packard" || manufacturer.ToLower() == "hewlett packard")
                            manufacturer = "HP";
                        printerDevice.Manufacturer = manufacturer;
                        return;
                    }
                    catch
                    {
                        // Falls back to the first space-delimited word of the private OID's text
                        // and continues to the checks below. If that text has no space, Substring
                        // receives a length of -1 and throws out of this method.
                        manufacturer = printerDevice.Manufacturer.Substring(0, printerDevice.Manufacturer.IndexOf(" "));
                    }
                }
            }

            // These three checks look for model text in Manufacturer, which at this point still
            // holds the full sysDescr, or the private OID's text after the hp fallback.
            if (manufacturer.ToLower() == "c" && printerDevice.Manufacturer.ToLower().Contains("mf335"))
                manufacturer = "Develop";
            if (manufacturer.ToLower() == "color" && printerDevice.Manufacturer.ToLower().Contains("mf30-1"))
                manufacturer = "Develop";
            if (manufacturer.ToLower() == "generic" && printerDevice.Manufacturer.ToLower().Contains("30c-9"))
                manufacturer = "Develop";

            // Equipamentos que possuem , na frente de OCE, nesse caso o texto e invalido
            if (manufacturer.ToLower().Contains("oce"))
                manufacturer = manufacturer.Replace(",", "");

            // UU304 Pantum Printer
            if (manufacturer.ToLower().Contains("pantum"))
                manufacturer = "Pantum";

            // Any first word containing "fuji" is routed to the Xerox reader.
            if (manufacturer.ToLower().Contains("fuji"))
                manufacturer = "Xerox";

            if (manufacturer.ToLower().Contains("hewlett-packard"))
                manufacturer = "HP";

            if (manufacturer.ToLower().Contains("epson"))
                manufacturer = "Epson";

            // The short name is stored only at this point, after every check above has read the
            // full text it replaces.
            printerDevice.Manufacturer = manufacturer;
        }

        /// <summary>
        /// Keeps the leading run of ASCII letters and digits and stops at the first other
        /// character. So "AB12 34" becomes "AB12", and a value that starts with a space becomes
        /// empty. The kept characters keep their original case, because only the lookup uses
        /// ToUpper.
        /// </summary>
        protected string ClearSerialNumber(string serialNumberDirty)
        {
            string serialNumberClean = "";
            for (int i = 0; i < serialNumberDirty.Length; i++)
            {
                if ("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".LastIndexOf(serialNumberDirty.ToUpper().Substring(i, 1)) >= 0)
                    serialNumberClean += serialNumberDirty.Substring(i, 1);
                else
                    return serialNumberClean;
            }
            return serialNumberClean;
        }

        /// <summary>
        /// Sends one ICMP echo with a 5000 ms timeout and returns true only on Success. On success,
        /// description lists the status, round-trip time, payload text, TTL and the don't-fragment
        /// flag. On failure it holds the status or the exception message.
        /// </summary>
        public static bool DoPing(string ipAddress, ref string description)
        {
            PingReply sPingReply;
            lock (ipAddress)
            {
                description = "";
                try
                {
                    Ping pingSender = new Ping();
                    sPingReply = pingSender.Send(ipAddress, 5000); // 5000 ms to ResponseTime
                    if (sPingReply.Status == IPStatus.Success)
                    {
                        description = ResourceHelper.GetString("PingReturned") + sPingReply.Status;
                        // "N" formats the time in the current culture with group separators and
                        // two decimals, so 12 ms prints as "12.00" under an English culture.
                        // GetInstance sets that culture before calling this method.
                        description = description + "\r\n" + ResourceHelper.GetString("PingRoundTrip") + sPingReply.RoundtripTime.ToString("N");
                        if (sPingReply.Buffer != null)
                        {
                            // Buffer is the echo payload, and it is shown as ASCII text.
                            description = description + "\r\n" + ResourceHelper.GetString("PingMessage") + Encoding.ASCII.GetString(sPingReply.Buffer);
                        }
                        if (sPingReply.Options != null)
                        {
                            description = description + "\r\nTtl: " + sPingReply.Options.Ttl.ToString();
                            description = description + "\r\n" + ResourceHelper.GetString("PingFragment") + sPingReply.Options.DontFragment.ToString();
                        }
                        else
                        {
                            description = description + "\r\nTtl: null";
                            description = description + "\r\n" + ResourceHelper.GetString("PingFragment") + "null";
                        }

                        //si, a comunicacao ocorreu bem
                        return true;
                    }
                    else
                    {
                        description = ResourceHelper.GetString("PingNotSuccessfull") + sPingReply.Status;
                        return false; //no, ocorreu um erro
                    }
                }
                catch (Exception e)
                {
                    description = ResourceHelper.GetString("GeneralError") + e.Message;
                    return false; //no, ocorreu um erro
                }
            }
        }

        public static string RevolverDNS(string hostName)
        {
            try
            {
                string[] addressStrings = hostName.Split(new char[] { '.' });
                if (addressStrings.Length != 4)
                {
                    // Throwing here sends every name that is not a four-part address into the DNS
                    // branch below.
                    throw new Exception();
                }

                for (int i = 0; i != 4; i++)
                {
                    Convert.ToByte(addressStrings[i]);
                }
                return hostName;
            }
            catch
            {
                return Dns.GetHostEntry(hostName).AddressList[0].ToString();
            }
        }

        /// <summary>
        /// Splits on the first separator found, checking space, then hyphen, then colon. The
        /// leading run of hex tokens is converted to bytes and decoded with the system default
        /// encoding, so "41 42 43" gives "ABC". Array slots after the first non-hex token stay zero
        /// and decode as U+0000 characters. If the first token is not hex, the trimmed text is
        /// returned instead.
        /// </summary>
        public string hexToString(Object obj)
        {
            string response = obj.ToString();
            string separador = string.Empty;

            response = response.Trim().TrimEnd().TrimStart();

            // With no separator found, Split receives an empty array and splits on white space, so
            // "4142" stays one token. Convert.ToByte then overflows on it, and the exception
            // leaves this method.
            if (response.IndexOf(" ") > 0 || response.LastIndexOf(" ") > 0)
                separador = " ";
            else if (response.IndexOf("-") > 0 || response.LastIndexOf("-") > 0)
                separador = "-";
            else if (response.IndexOf(":") > 0 || response.LastIndexOf(":") > 0)
                separador = ":";

            string[] auxResponse = response.Split(separador.ToCharArray());
            byte[] arrayByte = new byte[auxResponse.Length];
            bool haveSomeHEX = false;

            for (int y = 0; y < arrayByte.Length; y++)
            {
                if (isHex(auxResponse[y]))
                {
                    haveSomeHEX = true;
                    arrayByte[y] = Convert.ToByte(auxResponse[y], 16);
                }
                else
                    break;
            }

            //return whats convertible
            if (haveSomeHEX)
                return Encoding.Default.GetString(arrayByte);
            else
                return response;
        }

        /// <summary>
        /// True only for a non-empty string made entirely of hex digits. "00-1A", "" and "41 42"
        /// all give false. The word "ADF" is excluded first, so a supply or tray name spelled that
        /// way stays text.
        /// </summary>
        public bool isHex(String obj)
        {
            //evitar o ERRO ao tentar converter ADF
            if (obj == "ADF")
                return false;

            return Regex.IsMatch(obj, @"\A\b[0-9a-fA-F]+\b\Z");
        }

        /// <summary>
        /// Stores marker 1's life count as one counter, whose type is the value 20 cast to
        /// CounterType. AddCounter drops it when the total is zero or negative.
        /// </summary>
        public virtual void LoadCountersList()
        {
            const int SPECIFICRETURNPRINTERTOTAL = 20;
            Counter c = new Counter((CounterType)SPECIFICRETURNPRINTERTOTAL);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Fills SuppliesList in four passes over prtMarkerSupplies rows. The first pass reads
        /// descriptions until a read fails or the text is empty. The later passes read colorant
        /// index, colour name, then capacity, unit, type and level. Those later passes address rows
        /// by list position plus one, so the list is expected to hold only the supplies added by
        /// the first pass.
        /// </summary>
        public virtual void LoadSuppliesList()
        {
            #region Description

            if (_printerDevice.SuppliesList == null)
                _printerDevice.SuppliesList = new List<Supply>();
            int i = 1;

            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // A read failure ends the walk, and this is how the end of the table is
                    // detected.
                    Object response = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                    if (response is string)
                    {
                        supply.Description = response.ToString();
                        // Fixed character substitutions applied to both string and OctetString
                        // answers. Every '?' becomes ç.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is OctetString)
                    {
                        //CONVERTENDO DE HEXA para STRING
                        if ((response as OctetString) != null)
                        {
                            // OctetString answers go through hexToString. An exception thrown
                            // there, such as from a token that does not fit in a byte, ends the
                            // walk through the catch below.
                            supply.Description = hexToString(response);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // Stops at the first empty description, and that supply is not added to the list.
                if (supply.Description.Length == 0)
                    break;

                AddSupply(_printerDevice, supply);
                i++;
            }
            #endregion

            #region ColorantsIndex
            string OIDREQCOLORANTS = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int n = 0; n < _printerDevice.SuppliesList.Count; n++)
            {
                Supply supply = _printerDevice.SuppliesList[n];
                // A failed read here is not caught, unlike in the description pass, so it leaves
                // the method. The ClientControlID recorded here is the description OID without its
                // leading dot.
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(OIDREQCOLORANTS + Convert.ToString(n + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(n + 1);
            }
            #endregion

            #region ColorantsValue
            string OIDREQCOLORANTSVALUE = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int n = 0; n < _printerDevice.SuppliesList.Count; n++)
            {
                Supply supply = _printerDevice.SuppliesList[n];
                // Index 0 means the device names no colorant, so the colour is guessed from the
                // description. The checks run in the order black, cyan, magenta, yellow: "Toner
                // Preto" gives black, "Ciano" gives cyan, and a description naming two colours
                // takes the one checked first.
                if (supply.ColorantIndex == 0)
                {
                    //No Color available, look for the description for the color!
                    if (supply.Description.ToLower().IndexOf("black") > -1 ||
                        supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 ||
                        supply.Description.ToLower().Contains("amarillo") ||
                        supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else supply.ColorantValue = "NoApply"; //didn't find the color
                }
                else
                {
                    try
                    {
                        // If this read fails, ColorantValue is left as it was.
                        supply.ColorantValue = SnmpHelper.GetResponse(OIDREQCOLORANTSVALUE + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {
                        //lags, not return color.
                    }
                }
            }
            #endregion

            #region SUPPLIES
            string OIDMaxSupply = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDRemainSupply = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string OIDTypeSupply = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OIDUnitSupplies = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int n = 0; n < _printerDevice.SuppliesList.Count; n++)
            {
                Supply supply = _printerDevice.SuppliesList[n];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDMaxSupply + Convert.ToString(n + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(OIDUnitSupplies + Convert.ToString(n + 1), _printerDevice);

                // Unit 19 is percent in the Printer MIB's unit list. For such supplies MaxCapacity
                // is set to -2, and the level is used directly as the remaining amount.
                if (supply.Unit == 19)
                {
                    supply.MaxCapacity = -2;
                }

                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDTypeSupply + Convert.ToString(n + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(OIDRemainSupply + Convert.ToString(n + 1), _printerDevice);
                // For other units, CalcStatusSupply runs after MaxCapacity, Unit and Level are all
                // set on the supply.
                if (supply.Unit != 19)
                    supply.CalcStatusSupply();
                else
                {
                    supply.StatusRemain = supply.Level;
                }

                // A model containing "series printer" replaces whatever the step above produced
                // with the raw level. Model must already be set, for example by LoadModelName, or
                // ToLower throws here.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    supply.StatusRemain = supply.Level;
                }
            }

            #endregion
        }

        /// <summary>
        /// Reads hrDeviceDescr, skips a leading copy of the maker name plus one space, and cuts the
        /// model at the earlier of ',' and ';' when both are present. Otherwise special rules apply
        /// for loops, oce and xerox-fiery texts, and the model then ends at the first space after
        /// its first digit. Example: maker "Brother" and text "Brother HL-L2350DW series" give a
        /// start of 8, the first digit at 12 and the next space at 18, so the model is
        /// "HL-L2350DW".
        /// </summary>
        public static void LoadModelName(ref PrinterDevice printerDevice)
        {
            printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();

            int initialString = printerDevice.Model.ToLower().IndexOf(printerDevice.Manufacturer.ToLower());
            if (initialString > -1)
            {
                initialString = initialString + printerDevice.Manufacturer.Length;
                if (printerDevice.Model.Substring(initialString, 1) == " ")
                    initialString = initialString + 1;
            }
            else
                initialString = 0;

            int pos = printerDevice.Model.IndexOf(",");
            int ponto = printerDevice.Model.IndexOf(";");
            int hifen = printerDevice.Model.IndexOf("-");

            int final = 0;
            // With both separators present, the earlier one ends the model. For maker "Xerox",
            // "Xerox Phaser 3020; 1.0, x" has ';' at 17 and ',' at 22, so the model is "Phaser
            // 3020".
            if (pos > -1 && ponto > -1)
            {
                if (pos < ponto)
                    final = pos;
                else
                    final = ponto;

                printerDevice.Model = printerDevice.Model.Substring(initialString, final - initialString);
            }
            else
            {
                // For a loops maker with a hyphen in the text, the model keeps everything after
                // the first underscore, or the whole text when there is none, and the maker
                // becomes Toshiba. Without a hyphen, the full description is kept. Either way the
                // method returns here.
                if (printerDevice.Manufacturer.ToLower().Contains("loops"))
                {
                    if (hifen > -1)
                    {
                        printerDevice.Model = printerDevice.Model.Substring(printerDevice.Model.IndexOf("_") + 1);
                        printerDevice.Manufacturer = "Toshiba";
                    }
                    return;
                }

                if (printerDevice.Manufacturer.ToLower().Contains("oce"))
                {
                    // The comma search runs on the full text, not from the maker offset. For
                    // example, "ABC, M5" keeps ", M5", then commas are removed and the text is
                    // trimmed to "M5".
                    int index = printerDevice.Model.IndexOf(",");
                    if (index > -1)
                        printerDevice.Model = printerDevice.Model.Substring(index);
                    printerDevice.Model = printerDevice.Model.Replace(",", string.Empty).Trim();
                    return;
                }

                if (printerDevice.Model.ToLower().Contains("xerox") && printerDevice.Model.ToLower().Contains("fiery"))
                {
                    // For a description containing both xerox and fiery, sysDescr becomes the
                    // model text instead. initialString still comes from the earlier text, so it
                    // is measured against different content.
                    printerDevice.Model = SnmpHelper.GetResponse(OIDManufacturer, printerDevice).ToString();
                }

                
                // Scans from initialString for the first digit, ends the model at the next space
                // after it, and removes ';'. If there is no digit, everything from initialString
                // is kept by the line after the loop.
                for (int y = initialString; y < printerDevice.Model.Length; y++)
                {
                    if ("0123456789".IndexOf(printerDevice.Model.Substring(y, 1)) > -1)
                    {
                        final = printerDevice.Model.IndexOf(" ", y);
                        if (final == -1)
                            printerDevice.Model = printerDevice.Model.Substring(initialString);
                        else
                            printerDevice.Model = printerDevice.Model.Substring(initialString, final - initialString);

                        if (printerDevice.Model.Contains(";"))
                        {
                            printerDevice.Model = printerDevice.Model.Replace(";", string.Empty);
                        }

	                    return;
                    }
                }
                printerDevice.Model = printerDevice.Model.Substring(initialString);
            }
        }

        /// <summary>
        /// Creates the list on first use and adds the counter only when its total is positive,
        /// returning whether it was added. A zero total is therefore never stored.
        /// </summary>
        public static bool AddCounter(PrinterDevice printerDevice, Counter c)
        {
            if (printerDevice.CountersList == null)
                printerDevice.CountersList = new List<Counter>();

            if (c.Total > 0)
            {
                printerDevice.CountersList.Add(c);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the list on first use. A null supply is ignored, and duplicates are not checked.
        /// </summary>
        public static void AddSupply(PrinterDevice printerDevice, Supply s)
        {
            if (printerDevice.SuppliesList == null)
                printerDevice.SuppliesList = new List<Supply>();
            if (s != null)
                printerDevice.SuppliesList.Add(s);
        }

        /// <summary>
        /// Treats the SNMP credentials as working when sysDescr can be read and contains a space or
        /// hyphen, the same test LoadManufacturer uses to find a maker name. Any exception gives
        /// false.
        /// </summary>
        public static bool ValidateSnmpCredential(PrinterDevice printerDevice)
        {
            try
            {
                string s = SnmpHelper.GetResponse(OIDManufacturer, printerDevice).ToString();
                if (s.IndexOf(" ") == -1)
                {
                    if (s.IndexOf("-") == -1)
                        return false;
                    else
                        return true;
                }
                else
                    return true;

            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Protected and empty: instances come from GetInstance through the subclass factories, and
        /// _printerDevice is not set here.
        /// </summary>
        protected Statistic()
        {
            return;
        }
    }
}
