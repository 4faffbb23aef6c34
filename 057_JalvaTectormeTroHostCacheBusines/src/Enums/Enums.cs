namespace JalvaTec.tormeTro.Host.Cache.Business.Enums
{
    /// <summary>
    /// Codes kept in the cache's tables.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// PoliciesMember.PolicyMemberType.
        /// </summary>
        public enum enumPolicyMemberType
        {
            /// <summary>
            /// A user on one printer: ObjectID is the user, PrinterDeviceID the printer.
            /// </summary>
            PrinterType = 5
        }
    }
}
