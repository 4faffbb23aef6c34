/*
 * Keeps an importer's schedule as text entries in ParametersDB: last run time, interval type, hour
 * and day. Each static property opens a new ParametersDB on every access. Setters call Insert when
 * Retrieve returns null and Update otherwise, so a key is created on its first write. Each value
 * is written and parsed with one fixed culture or format, so the writer and the reader must keep
 * the same convention.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.Core.Win32;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	public class AliasesImporterSettings : Settings
	{
		/// <summary>
		/// Values start at 1. The setter stores the member name, so Weekly is stored as "Weekly",
		/// and Enum.Parse reads back either names or numeric text.
		/// </summary>
		public enum Type
		{
			None = 1,
			Daily = 2,
			Weekly = 3,
			Monthly = 4
		};

		public static DateTime LastExecution
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("AliasesImporterLastExecution");

				if (result == null)
				{
					return DateTime.MinValue;
				}

				// The value is written and parsed with the pt-BR culture on both sides, so the
				// stored text round-trips whatever the machine's culture is.
				return Convert.ToDateTime(result, new CultureInfo("pt-Br"));
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("AliasesImporterLastExecution") == null)
				{
					pdb.Insert("AliasesImporterLastExecution", value.ToString(new CultureInfo("pt-Br")));
				}
				else
				{
					pdb.Update("AliasesImporterLastExecution", value.ToString(new CultureInfo("pt-Br")));
				}
			}
		}

		public static Type IntervalType
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("AliasesImporterType");

				if (result != null)
				{
					return (Type)Enum.Parse(typeof(Type), result);
				}
				else
				{
					// A missing key is stored as None through the setter, so later reads take the
					// Enum.Parse branch.
					IntervalType = Type.None;
					return Type.None;
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("AliasesImporterType") == null)
				{
					pdb.Insert("AliasesImporterType", value.ToString());
				}
				else
				{
					pdb.Update("AliasesImporterType", value.ToString());
				}
			}
		}

		public static DateTime Hour
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("AliasesImporterHour");

				if (result == null)
				{
					return DateTime.MinValue;
				}

				// Only "HH:mm" is stored, so parsing gives the current date with that time of day;
				// only the time part carries meaning.
				return Convert.ToDateTime(result, CultureInfo.InvariantCulture);
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("AliasesImporterHour") == null)
				{
					pdb.Insert("AliasesImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
				}
				else
				{
					pdb.Update("AliasesImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
				}
			}
		}

		public static int Day
		{
			get
			{
				var pdb = new ParametersDB();
				string result = pdb.Retrieve("AliasesImporterDay");
				int number = 0;

				// Null, empty or non-numeric text all read as 0, and nothing is written back.
				if (!Int32.TryParse(result, out number))
				{
					return 0;
				}

				return number;
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("AliasesImporterDay") == null)
				{
					pdb.Insert("AliasesImporterDay", value.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					pdb.Update("AliasesImporterDay", value.ToString(CultureInfo.InvariantCulture));
				}
			}
		}
	}
}
