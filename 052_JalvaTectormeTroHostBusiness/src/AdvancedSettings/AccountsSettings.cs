/*
 * Keeps the accounts importer schedule as four string parameters in ParametersDB: last execution,
 * interval type, day and hour. Each setter first probes the key with Retrieve, then inserts or
 * updates, so a key is created on its first write. The LastExecution, IntervalType and Hour
 * getters write a default back through their setter when the key is missing, so a first read also
 * creates the row. Day simply yields 0.
 */
namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	using System;

	using DataAccess;
	using System.Globalization;

	public class AccountsSettings : Settings
	{
		#region Enums

		/// <summary>
		/// Values are stored by name, so Weekly is saved as "Weekly" and read back with Enum.Parse.
		/// Numbering starts at 1, so default(Type), which is 0, matches no member.
		/// </summary>
		public enum Type
		{
			None = 1,
			Daily = 2,
			Weekly = 3,
			Monthly = 4
		}

		#endregion

		#region Properties

		public static DateTime LastExecution
		{
			set
			{
				ParametersDB db = new ParametersDB();

				if (db.Retrieve("AccountsImporterLastExecution") == null)
				{
					// Date and time are kept, so reading back yields the same moment.
					db.Insert("AccountsImporterLastExecution", value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
				}
				else
				{
					db.Update("AccountsImporterLastExecution", value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
				}
			}
			get
			{
				ParametersDB db = new ParametersDB();

				string value = db.Retrieve("AccountsImporterLastExecution");

				if (value == null)
				{
					LastExecution = new DateTime(2013, 4, 1);
					return new DateTime(2013, 4, 1);
				}
				else
					return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
			}
		}

		public static Type IntervalType
		{
			set
			{
				ParametersDB db = new ParametersDB();

				if (db.Retrieve("AccountsImporterType") == null)
				{
					db.Insert("AccountsImporterType", value.ToString());
				}
				else
				{
					db.Update("AccountsImporterType", value.ToString());
				}
			}
			get
			{
				ParametersDB db = new ParametersDB();

				string value = db.Retrieve("AccountsImporterType");

				if (value == null)
				{
					IntervalType = Type.None;
					return Type.None;
				}
				else
					return (Type)Enum.Parse(typeof(Type), value);
			}
		}

		public static Int32 Day
		{
			set
			{
				ParametersDB db = new ParametersDB();

				if (db.Retrieve("AccountsImporterDay") == null)
				{
					db.Insert("AccountsImporterDay", value.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					db.Update("AccountsImporterDay", value.ToString(CultureInfo.InvariantCulture));
				}
			}
			get
			{
				ParametersDB db = new ParametersDB();

				string value = db.Retrieve("AccountsImporterDay");

				Int32 day;

				// TryParse fails on a missing key (null) or on non-numeric text, and both cases
				// give 0 without writing anything back.
				if (Int32.TryParse(value, out day))
					return day;
				else
					return 0;
			}
		}

		public static DateTime Hour
		{
			set
			{
				ParametersDB db = new ParametersDB();

				if (db.Retrieve("AccountsImporterHour") == null)
				{
					// Only hour and minute are kept, so 07:05 is stored as "07:05".
					// Convert.ToDateTime places that time-only text on the current date, so the
					// date part read back differs from the one written.
					db.Insert("AccountsImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
				}
				else
				{
					db.Update("AccountsImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
				}
			}
			get
			{
				ParametersDB db = new ParametersDB();

				string value = db.Retrieve("AccountsImporterHour");

				if (value == null)
				{
					Hour = new DateTime(2013, 4, 1);
					return new DateTime(2013, 4, 1);
				}
				else
					return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
			}
		}

		#endregion
	}
}
