using System;
using System.Globalization;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// The job features a cache policy of the policy service (060) holds a job against.
    /// </summary>
    public class PolicyFeatureTests
    {
        private static bool Holds(FeatureType feature, CompareType compare, string value, Job job)
        {
            var parameter = new PolicyFeatureParameter { PolicyFeatureID = (int)feature, PolicyCompareTypeID = (int)compare, Value = value };
            return IFeature.CreateFeature(parameter).Process(job);
        }

        [Fact]
        public void ACostWithDecimalsIsReadAsWrittenOnAnEnglishHost()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.True(Holds(FeatureType.Cost, CompareType.GreaterThan, "1.5", new Job { jobCost = 2m }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ATimeWindowThatCrossesMidnightHoldsTheHoursInIt()
        {
            // In the afternoon from this hour to midnight, in the morning from a minute before
            // midnight to the next hour.
            DateTime now = DateTime.Now;
            string window = now.Hour >= 12 ? now.ToString("HH:00") + "¬00:00" : "23:59¬" + now.AddHours(1).ToString("HH:00");

            Assert.True(Holds(FeatureType.Times, CompareType.Between, window, new Job()));
        }

        [Fact]
        public void ADayRangeOfOneDayHoldsOnThatDayAlone()
        {
            // Three days on, so a run across midnight still falls outside the day.
            string day = (((int)DateTime.Now.DayOfWeek + 3) % 7).ToString(CultureInfo.InvariantCulture);

            Assert.False(Holds(FeatureType.DayOfWeek, CompareType.Between, day + "¬" + day, new Job()));
        }
    }
}
