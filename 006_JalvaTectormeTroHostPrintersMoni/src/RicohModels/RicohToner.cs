using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// One row of the Ricoh toner table (.1.3.6.1.4.1.367.3.2.1.2.24.1.1): its name and level.
    /// </summary>
    public class RicohToner
    {
        public string ClientControlID { get; set; }
        public string Description { get; set; }
        public int Level { get; set; }

        public RicohToner()
        {
            Description = string.Empty;
        }

        /// <summary>
        /// A toner equals a supply when one name contains the other, ignoring case and the
        /// spaces around them; an empty name matches nothing.
        /// </summary>
        public override bool Equals(object obj)
        {
            Supply supply = obj as Supply;
            if (supply == null)
                return base.Equals(obj);

            string toner = (Description ?? string.Empty).Trim().ToLower();
            string other = (supply.Description ?? string.Empty).Trim().ToLower();
            if (toner.Length == 0 || other.Length == 0)
                return false;

            return toner.Contains(other) || other.Contains(toner);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
