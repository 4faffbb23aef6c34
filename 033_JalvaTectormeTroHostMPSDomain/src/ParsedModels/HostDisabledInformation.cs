/*
 * Holds whether the host is disabled and since when, and decides when host services should stop.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    #region Using Directives

    using System;

    #endregion Using Directives

    public class HostDisabledInformation
    {
        #region Public Properties

        public bool IsDisabled { get; set; }

        public DateTime DisabledDate { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// True only when IsDisabled is set and at least three days have passed since DisabledDate,
        /// checked against DateTime.Now. A host disabled on the 1st at noon returns true from the
        /// 4th at noon.
        /// </summary>
        public bool ShouldDisableHostServices()
        {
            if (this.IsDisabled && this.DisabledDate.AddDays(3) <= DateTime.Now)
            {
                return true;
            }

            return false;
        }

        public HostDisabledInformation()
        {
        }

        #endregion
    }
}
