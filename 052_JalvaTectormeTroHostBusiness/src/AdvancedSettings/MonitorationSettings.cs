/*
 * Stores monitoring options, mostly as text entries in ParametersDB keyed by the property name.
 * One flag lives in the registry and one dictionary in a JSON file under PathInstall. Getters
 * treat a missing key in different ways: some insert and return a default, some return a default
 * without storing it, and getters built on bool.TryParse return false for text that does not
 * parse. Several int setters replace 0 with a default before writing. Rule objects are written as
 * JSON, and two of their getters fall back to XmlHelper when the stored text is not JSON.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.Events;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using Newtonsoft.Json;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	/// <summary>
	/// PathInstall, used for the alerts file, is not declared here and comes from the Settings
	/// base.
	/// </summary>
	public class MonitorationSettings : Settings
	{
		public static bool EventsMonitorEnabled
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("EventsMonitorEnabled");
				// show starts true, but bool.TryParse sets it to false when parsing fails, so a
				// missing key reads as false here.
				bool show = true;

				bool.TryParse(result, out show);

				return show;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("EventsMonitorEnabled") == null)
				{
					pdb.Insert("EventsMonitorEnabled", value.ToString());
				}
				else
				{
					pdb.Update("EventsMonitorEnabled", value.ToString());
				}
			}
		}

		public static bool EnablePingTest
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("EnablePingTest");
				bool show = true;

				if (string.IsNullOrEmpty(result))
				{
					// True is stored through the setter. A missing key takes the Insert branch,
					// while an existing empty value takes the Update branch.
					EnablePingTest = true;

					return true;
				}

				bool.TryParse(result, out show);

				return show;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("EnablePingTest") == null)
				{
					pdb.Insert("EnablePingTest", value.ToString());
				}
				else
				{
					pdb.Update("EnablePingTest", value.ToString());
				}
			}
		}

		public static bool CountersSuppliesMonitorEnabled
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("CountersSuppliesMonitorEnabled");
				bool show = true;

				if (string.IsNullOrEmpty(result))
				{
					// Missing or empty text means enabled, but unlike EnablePingTest nothing is
					// written back. Text other than true or false reads as false.
					return true;
				}

				bool.TryParse(result, out show);

				return show;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("CountersSuppliesMonitorEnabled") == null)
				{
					pdb.Insert("CountersSuppliesMonitorEnabled", value.ToString());
				}
				else
				{
					pdb.Update("CountersSuppliesMonitorEnabled", value.ToString());
				}
			}
		}

		public static int DaysLimitPrinterOffline
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("DaysLimitPrinterOffline");

				if (p == null)
				{
					pdb.Insert("DaysLimitPrinterOffline", "7");

					return 7;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				if (value == 0)
				{
					// A zero is stored as 30, not as the getter's default of 7, so setting 0 and
					// reading it back gives 30.
					value = 30;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("DaysLimitPrinterOffline") == null)
				{
					pdb.Insert("DaysLimitPrinterOffline", value.ToString());
				}
				else
				{
					pdb.Update("DaysLimitPrinterOffline", value.ToString());
				}
			}
		}

		public static int PrintersMonitorationConcurrency
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("PrintersMonitorationConcurrency");
				int number = 150;

				// TryParse fails on null, so a missing key returns 150 without storing it.
				if (Int32.TryParse(result, out number))
				{
					return number;
				}

				return 150;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("PrintersMonitorationConcurrency") == null)
				{
					pdb.Insert("PrintersMonitorationConcurrency", value.ToString());
				}
				else
				{
					pdb.Update("PrintersMonitorationConcurrency", value.ToString());
				}
			}
		}

		public static int MonitorationEventsInterval
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("MonitorationEventsInterval");

				if (p == null)
				{
					pdb.Insert("MonitorationEventsInterval", "30");

					return 30;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				// Zero is replaced with the same default the getter inserts. The interval setters
				// below follow this pattern with their own defaults (60, 240, 10, 5, 4). Negative
				// values are stored as given.
				if (value == 0)
				{
					value = 30;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("MonitorationEventsInterval") == null)
				{
					pdb.Insert("MonitorationEventsInterval", value.ToString());
				}
				else
				{
					pdb.Update("MonitorationEventsInterval", value.ToString());
				}
			}
		}

		public static int MonitorationSupliesInterval
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("MonitorationSupliesInterval");

				if (p == null)
				{
					pdb.Insert("MonitorationSupliesInterval", "60");

					return 60;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				if (value == 0)
				{
					value = 60;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("MonitorationSupliesInterval") == null)
				{
					pdb.Insert("MonitorationSupliesInterval", value.ToString());
				}
				else
				{
					pdb.Update("MonitorationSupliesInterval", value.ToString());
				}
			}
		}

		public static int MonitorarionCompleteInterval
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("MonitorarionCompleteInterval");

				if (p == null)
				{
					pdb.Insert("MonitorarionCompleteInterval", "240");

					return 240;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				if (value == 0)
				{
					value = 240;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("MonitorarionCompleteInterval") == null)
				{
					pdb.Insert("MonitorarionCompleteInterval", value.ToString());
				}
				else
				{
					pdb.Update("MonitorarionCompleteInterval", value.ToString());
				}
			}
		}

		public static int TimeToEfetivationEvent
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("TimeToEfetivationEvent");

				if (p == null)
				{
					pdb.Insert("TimeToEfetivationEvent", "10");

					return 10;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				if (value == 0)
				{
					value = 10;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("TimeToEfetivationEvent") == null)
				{
					pdb.Insert("TimeToEfetivationEvent", value.ToString());
				}
				else
				{
					pdb.Update("TimeToEfetivationEvent", value.ToString());
				}
			}
		}

		public static int LimiteForHistoricEvents
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("LimiteForHistoricEvents");

				if (p == null)
				{
					pdb.Insert("LimiteForHistoricEvents", "5");

					return 5;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				if (value == 0)
				{
					value = 5;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("LimiteForHistoricEvents") == null)
				{
					pdb.Insert("LimiteForHistoricEvents", value.ToString());
				}
				else
				{
					pdb.Update("LimiteForHistoricEvents", value.ToString());
				}
			}
		}

		public static bool SendPrinterLocation
		{
			get
			{
				ParametersDB pdb = new ParametersDB();
				string storedValue = pdb.Retrieve("SendPrinterLocation");
				bool option = true;

				// Only a stored value can turn this off. Null leaves option true, but text that
				// does not parse makes TryParse set it to false.
				if (storedValue != null)
				{
					bool.TryParse(storedValue, out option);
				}

				return option;
			}

			set
			{
				ParametersDB pdb = new ParametersDB();

				if (pdb.Retrieve("SendPrinterLocation") == null)
				{
					pdb.Insert("SendPrinterLocation", value.ToString());
				}
				else
				{
					pdb.Update("SendPrinterLocation", value.ToString());
				}
			}
		}

		public static double PrinterMonitorationTimeOut
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("PrinterMonitorationTimeOut");
				double number = 30;

				// double.TryParse and the setter's ToString both use the current culture. A value
				// such as 2.5 round-trips only while that culture stays the same.
				if (double.TryParse(result, out number))
				{
					return number;
				}

				return 30;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("PrinterMonitorationTimeOut") == null)
				{
					pdb.Insert("PrinterMonitorationTimeOut", value.ToString());
				}
				else
				{
					pdb.Update("PrinterMonitorationTimeOut", value.ToString());
				}
			}
		}

		public static bool UseRicohAlternativeOid
		{
			get
			{
				// This flag is kept in the local-machine registry rather than in ParametersDB,
				// under the value name UseNameAlternativeOid, with "False" as the last argument to
				// Registry.Read. Convert.ToBoolean throws if the text read back is not a boolean.
				return Convert.ToBoolean(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "UseNameAlternativeOid", "False").ToString());
			}

			set
			{
				Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "UseNameAlternativeOid", value.ToString());
			}
		}

		public static CustonMonitorationRules CustonRules
		{
			get
			{
				var pdb = new ParametersDB();
				string xml = pdb.Retrieve("CustonRules");

				if (xml == null)
				{
					// A default rule set is written through the setter, then a separate new
					// instance is returned. Changes to the returned object are saved only when it
					// is assigned back.
					CustonRules = new CustonMonitorationRules(); // define as default

					return new CustonMonitorationRules();
				}

				var obj = new CustonMonitorationRules();

				try
				{
					// The setter always writes JSON, so the XML branch runs only for stored text
					// that this setter did not produce. If XML parsing also fails, that exception
					// reaches the caller.
					obj = JsonConvert.DeserializeObject<CustonMonitorationRules>(xml);
				}
				catch (Exception)
				{
					obj = (CustonMonitorationRules)XmlHelper.Deserialize(xml, typeof(CustonMonitorationRules));
				}

				return obj;
			}

			set
			{
				// A null value is stored as the JSON text null.
				var json = JsonConvert.SerializeObject(value);

				var pdb = new ParametersDB();
				if (pdb.Retrieve("CustonRules") == null)
				{
					pdb.Insert("CustonRules", json);
				}
				else
				{
					pdb.Update("CustonRules", json);
				}
			}
		}

		public static Dictionary<string, int> GenericsPrinterAlerts
		{
			get
			{
				string txtJson = null;

				try
				{
					// Any failure to open or read the file is swallowed and leaves txtJson null.
					using (var sr = new StreamReader(PathInstall + @"\GenericsPrinterAlerts.json"))
					{
						txtJson = sr.ReadToEnd();
					}
				}
				catch (Exception)
				{

				}

				if (txtJson == null)
				{
					// An empty JSON object is written through the setter. If that write fails, the
					// exception reaches the caller.
					GenericsPrinterAlerts = new Dictionary<string, int>(); // define as default

					return new Dictionary<string, int>();
				}

				var obj = new Dictionary<string, int>();
				try
				{
					// Malformed JSON is ignored: the empty dictionary created above is returned,
					// and the file is not rewritten.
					obj = JsonConvert.DeserializeObject<Dictionary<string, int>>(txtJson);
				}
				catch (Exception)
				{

				}

				return obj;
			}

			set
			{
				var json = JsonConvert.SerializeObject(value).ToString();
				// The file is overwritten, not appended to. WriteLine adds a trailing newline,
				// which JSON parsing ignores.
				StreamWriter sw = new StreamWriter(PathInstall + @"\GenericsPrinterAlerts.json");
				sw.WriteLine(json);
				sw.Close();
			}
		}

		public static EventsRulesManager EventDiscartRules
		{
			get
			{
				var pdb = new ParametersDB();
				string xml = pdb.Retrieve("EventDiscartRules");

				if (xml == null)
				{
					// This follows the same store-default and JSON-then-XML pattern as
					// CustonRules.
					EventDiscartRules = new EventsRulesManager(); // define as default

					return new EventsRulesManager();
				}

				var obj = new EventsRulesManager();

				try
				{
					obj = JsonConvert.DeserializeObject<EventsRulesManager>(xml);
				}
				catch (Exception)
				{
					obj = (EventsRulesManager)XmlHelper.Deserialize(xml, typeof(EventsRulesManager));
				}

				return obj;
			}

			set
			{
				var json = JsonConvert.SerializeObject(value);

				var pdb = new ParametersDB();
				if (pdb.Retrieve("EventDiscartRules") == null)
				{
					pdb.Insert("EventDiscartRules", json);
				}
				else
				{
					pdb.Update("EventDiscartRules", json);
				}
			}
		}

		public static int GenerateNPAHistoricInterval
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("GenerateNPAHistoricInterval");

				if (p == null)
				{
					pdb.Insert("GenerateNPAHistoricInterval", "4");

					return 4;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				if (value == 0)
				{
					value = 4;
				}

				var pdb = new ParametersDB();

				if (pdb.Retrieve("GenerateNPAHistoricInterval") == null)
				{
					pdb.Insert("GenerateNPAHistoricInterval", value.ToString());
				}
				else
				{
					pdb.Update("GenerateNPAHistoricInterval", value.ToString());
				}
			}
		}

		public static bool EnableRemovalEquipment
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("EnableRemovalEquipment");
				// Missing or unparsable text reads as false, and nothing is written back.
				bool show = false;

				bool.TryParse(result, out show);

				return show;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("EnableRemovalEquipment") == null)
				{
					pdb.Insert("EnableRemovalEquipment", value.ToString());
				}
				else
				{
					pdb.Update("EnableRemovalEquipment", value.ToString());
				}
			}
		}

		public static int MonitorHttpPort
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("MonitorHttpPort");

				if (p == null)
				{
					// Port 80 is inserted on first read. As with the other inserting int getters,
					// non-numeric stored text makes Convert.ToInt32 throw.
					pdb.Insert("MonitorHttpPort", "80");

					return 80;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("MonitorHttpPort") == null)
				{
					pdb.Insert("MonitorHttpPort", value.ToString());
				}
				else
				{
					pdb.Update("MonitorHttpPort", value.ToString());
				}
			}
		}

		public static int SnmpV3WaitInterval
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("SnmpV3WaitInterval");

				if (p == null)
				{
					// The default of 0 is inserted on first read. Unlike the interval settings,
					// the setter keeps 0 as given.
					pdb.Insert("SnmpV3WaitInterval", "0");

					return 0;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("SnmpV3WaitInterval") == null)
				{
					pdb.Insert("SnmpV3WaitInterval", value.ToString());
				}
				else
				{
					pdb.Update("SnmpV3WaitInterval", value.ToString());
				}
			}
		}

		public static DateTime LastCompleteMonitorationTime
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("LastCompleteMonitorationTime");

				if (string.IsNullOrEmpty(p))
				{
					return DateTime.MinValue;
				}
				else
				{
					// The stored text ends in Z, so parsing converts the UTC time to local time
					// and gives a DateTime of kind Local.
					return Convert.ToDateTime(p, CultureInfo.InvariantCulture);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (string.IsNullOrEmpty(pdb.Retrieve("LastCompleteMonitorationTime")))
				{
					// The value is stored in UTC with millisecond precision as
					// yyyy-MM-ddTHH:mm:ss.fffZ. ToUniversalTime treats an Unspecified value as
					// local time.
					pdb.Insert("LastCompleteMonitorationTime", value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'", CultureInfo.InvariantCulture));
				}
				else
				{
					pdb.Update("LastCompleteMonitorationTime", value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'", CultureInfo.InvariantCulture));
				}
			}
		}

		public static DiscardMonitorationRules DiscardMonitorationRules
		{
			get
			{
				var pdb = new ParametersDB();
				string xml = pdb.Retrieve("DiscardMonitorationRules");

				if (xml == null)
				{
					DiscardMonitorationRules = new DiscardMonitorationRules(); // define as default

					return new DiscardMonitorationRules();
				}

				var obj = new DiscardMonitorationRules();

				// Unlike the two rule properties above, there is no XML fallback, so malformed
				// JSON throws to the caller.
				return JsonConvert.DeserializeObject<DiscardMonitorationRules>(xml);
			}

			set
			{
				var json = JsonConvert.SerializeObject(value);

				var pdb = new ParametersDB();
				if (pdb.Retrieve("DiscardMonitorationRules") == null)
				{
					pdb.Insert("DiscardMonitorationRules", json);
				}
				else
				{
					pdb.Update("DiscardMonitorationRules", json);
				}
			}
		}
	}

	#region Helpers

	/// <summary>
	/// Converts objects to and from XML text with XmlSerializer. The rule getters above call
	/// Deserialize only after JSON parsing has failed.
	/// </summary>
	class XmlHelper
	{
		internal static string Serialize(object frm)
		{
			StringBuilder result = new StringBuilder();

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = Encoding.UTF8;
			settings.Indent = false;

			using (XmlWriter writer = XmlWriter.Create(result, settings))
			{
				// The serializer is built from the runtime type, so a derived object is written
				// with its own members.
				XmlSerializer serializer = new XmlSerializer(frm.GetType());
				serializer.Serialize(writer, frm);
			}

			return result.ToString();
		}

		internal static Object Deserialize(string s, Type classType)
		{
			// classType must match the XML root element, and a mismatch makes XmlSerializer throw
			// InvalidOperationException. The caller casts the returned object.
			using (XmlReader reader = XmlReader.Create(new StringReader(s)))
			{
				XmlSerializer serializer = new XmlSerializer(classType);

				return serializer.Deserialize(reader);
			}
		}

	}
	#endregion
}
