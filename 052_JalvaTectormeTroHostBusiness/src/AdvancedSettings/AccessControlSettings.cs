/*
 * Stores and loads one AccessControl object under the parameter key "AccessControl" through
 * ParametersDB. Writing always saves JSON, inserting the key when it is absent and updating it
 * otherwise. Reading tries JSON first and falls back to XmlHelper when JSON parsing throws, so
 * stored XML text is still read.
 */
namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	using System;

	using Newtonsoft.Json;
	using DataAccess;
	using JalvaTec.Core.DataAccess;

	public class AccessControlSettings : Settings
	{
		#region Properties

		public static AccessControl AccessControl
		{
			set
			{
				string json = JsonConvert.SerializeObject(value);

				ParametersDB db = new ParametersDB();

				if (db.Retrieve("AccessControl") == null)
				{
					db.Insert("AccessControl", json);
				}
				else
				{
					db.Update("AccessControl", json);
				}
			}
			get
			{
				ParametersDB db = new ParametersDB();

				string value = db.Retrieve("AccessControl");

				// A missing key gives a fresh default object, and nothing is written back.
				if (value == null)
					return new AccessControl();
                AccessControl accessControl = new AccessControl();
                try
                {
                    accessControl = JsonConvert.DeserializeObject<AccessControl>(value);
                }
                catch (Exception)
                {
                    accessControl = (AccessControl)XmlHelper.Deserialize(value, typeof(AccessControl));
                } 
				return accessControl;
			}
		}

		#endregion
	}
}
