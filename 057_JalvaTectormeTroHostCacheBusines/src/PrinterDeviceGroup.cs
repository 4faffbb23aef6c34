/*
 * Groups printer devices under an ID and name and holds the group's costs: scan, sent fax, three
 * level costs and a color level ID, plus a default flag. PrinterDevice refers to a group object
 * and Costs refers to a group by its ID; no cost is computed here, every value is set from
 * outside.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrinterDeviceGroup
    /// </summary>
    public class PrinterDeviceGroup
    {
        #region Properties

        private int _printerDeviceGroupID;
        private string _printerDeviceGroupName;
        /// <summary>
        /// Costs are decimal so amounts keep exact base-ten values, for example 0.1 stays 0.1
        /// instead of a binary approximation; each starts at zero.
        /// </summary>
        private decimal _costScan;
        private decimal _costSentFax;
        /// <summary>
        /// Integer color level ID stored beside the three level costs; the class does not link it
        /// to any one of them.
        /// </summary>
        private int _costColorLevelID;
        private decimal _costLevel1;
        private decimal _costLevel2;
        private decimal _costLevel3;
        /// <summary>
        /// Starts false; nothing here prevents several groups from having IsDefault set at once.
        /// </summary>
        private bool _isDefault;

        #endregion

        #region Public Properties

        /// <summary>
        /// PrinterDeviceGroupID property identification.
        /// </summary>
        public int PrinterDeviceGroupID
        {
            get { return _printerDeviceGroupID; }
            set { _printerDeviceGroupID = value; }
        }

        /// <summary>
        /// PrinterDeviceGroupname property.
        /// </summary>
        public string PrinterDeviceGroupName
        {
            get { return _printerDeviceGroupName; }
            set { _printerDeviceGroupName = value; }
        }

        /// <summary>
        /// CostScan property.
        /// </summary>
        public decimal CostScan
        {
            get { return _costScan; }
            set { _costScan = value; }
        }

        /// <summary>
        /// CostSentFax property.
        /// </summary>
        public decimal CostSentFax
        {
            get { return _costSentFax; }
            set { _costSentFax = value; }
        }

        /// <summary>
        /// CostColorLevelID property.
        /// </summary>
        public int CostColorLevelID
        {
            get { return _costColorLevelID; }
            set { _costColorLevelID = value; }
        }

        /// <summary>
        /// CostLevel1 property.
        /// </summary>
        public decimal CostLevel1
        {
            get { return _costLevel1; }
            set { _costLevel1 = value; }
        }

        /// <summary>
        /// CostLevel2 property.
        /// </summary>
        public decimal CostLevel2
        {
            get { return _costLevel2; }
            set { _costLevel2 = value; }
        }

        /// <summary>
        /// CostLevel3 property.
        /// </summary>
        public decimal CostLevel3
        {
            get { return _costLevel3; }
            set { _costLevel3 = value; }
        }

        /// <summary>
        /// IsDefault property.
        /// </summary>
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        #endregion
    }
}
