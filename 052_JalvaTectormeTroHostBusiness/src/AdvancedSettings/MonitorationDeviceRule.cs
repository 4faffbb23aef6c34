/*
 * Holds one rule of a manufacturer, a model and an integer time. XmlSerializer maps each property
 * to a lowercase child element of the same name. The class has no logic beyond reading and writing
 * its three backing fields.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    [Serializable]
    public class MonitorationDeviceRule
    {
        private string _manufacturer;
        private string _model;
        private int _time;

        [XmlElement("manufacturer", typeof(string))]
        public string Manufacturer
        {
            get { return this._manufacturer; }
            set { this._manufacturer = value; }
        }

        [XmlElement("model", typeof(string))]
        public string Model
        {
            get { return this._model; }
            set { this._model = value; }
        }

        [XmlElement("time", typeof(int))]
        public int Time
        {
            get { return this._time; }
            set { this._time = value; }
        }
    }
}
