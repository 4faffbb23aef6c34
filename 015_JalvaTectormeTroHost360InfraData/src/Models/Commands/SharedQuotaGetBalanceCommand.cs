/*
 * Balance query for a shared quota. The ShouldSerialize methods choose how the user is identified:
 * by UserID when it is non-zero, and otherwise by DomainName and LogonName.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class SharedQuotaGetBalanceCommand
    {
        #region - Properties -

        public string EnterpriseKey { get; set; }

        public int BehaviorType { get; set; }

        public int UnitType { get; set; }

        public int UserID { get; set; }

        public string DomainName { get; set; }

        public string LogonName { get; set; }

        public int AccountID { get; set; }

        #endregion

        #region - Methods -

        /// <summary>
        /// With a serializer that honors the ShouldSerialize naming convention, UserID 0 sends
        /// DomainName and LogonName and leaves UserID out. UserID 7 sends UserID only. An AccountID
        /// of 0 is left out as well.
        /// </summary>
        public bool ShouldSerializeDomainName()
        {
            return UserID == 0;
        }

        public bool ShouldSerializeLogonName()
        {
            return UserID == 0;
        }

        public bool ShouldSerializeUserID()
        {
            return UserID != 0;
        }

        public bool ShouldSerializeAccountID()
        {
            return AccountID != 0;
        }

        #endregion
    }
}
