/*
 * Defines the base for policy features, each of which tests one job attribute against a stored
 * PolicyFeatureParameter. CreateFeature picks the subclass from PolicyFeatureID and returns null
 * for an unknown id, so callers have to handle null. Subclasses implement Process and use the
 * protected helpers here. The helpers read the parameter string by compare type: a single value
 * for most types, or two values split on '¬' for Between.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public abstract class IFeature
    {
        /// <summary>
        /// The parameter handed to the constructor; subclasses read its compare type and data from
        /// here.
        /// </summary>
        protected PolicyFeatureParameter objPolicyFeatureParameter;

        public abstract bool Process(Job objJob, User user = null);

        public IFeature(PolicyFeatureParameter _objPolicyFeatureParameter)
        {
            objPolicyFeatureParameter = _objPolicyFeatureParameter;
        }

        /// <summary>
        /// Factory used to turn each feature parameter into its checker; an id with no case gives
        /// null rather than an exception.
        /// </summary>
        public static IFeature CreateFeature(PolicyFeatureParameter _objPolicyFeatureParameter)
        {
            switch (_objPolicyFeatureParameter.PolicyFeatureID)
            {
                case (int)FeatureType.DocumentTitle:
                    return new TitleFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.PrintApplication:
                    return new PrintApplicationFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.TotalPages:
                    return new TotalPagesFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.Copies:
                    return new CopyFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.Duplex:
                    return new DuplexFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.Color:
                    return new ColorFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.PaperSize:
                    return new PaperSizeFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.PrintQuality:
                    return new PrintQualityFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.Times:
                    return new TimesFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.SpoolSize:
                    return new SpoolSizeFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.Cost:
                    return new CostValueFeature(_objPolicyFeatureParameter);
                case (int)FeatureType.DayOfWeek:
                    return new DayOfWeekFeature(_objPolicyFeatureParameter);
                default:
                    return null;
            }
        }

        /// <summary>
        /// A single value is only parsed when the type is not Between, since Between text holds two
        /// values and Convert.ToInt32 would throw on it. Between bounds are inclusive: "5¬10" with
        /// a job value of 7 or 10 gives true. An unknown compare type gives false.
        /// </summary>
        protected bool CompareInteger(int compareTypeID, string featureData, int jobData)
        {
            int fData = 0;

            if (compareTypeID != (int)CompareType.Between)
            {
                fData = Convert.ToInt32(featureData);
            }

            switch (compareTypeID)
            {
                case (int)CompareType.Equal:
                    {
                        return (jobData == fData);
                    }
                case (int)CompareType.NotEqual:
                    {
                        return (jobData != fData);
                    }
                case (int)CompareType.GreaterThan:
                    {
                        return (jobData > fData);
                    }
                case (int)CompareType.EqualOrGreaterThan:
                    {
                        return (jobData >= fData);
                    }
                case (int)CompareType.LessThan:
                    {
                        return (jobData < fData);
                    }
                case (int)CompareType.EqualOrLessThan:
                    {
                        return (jobData <= fData);
                    }
                case (int)CompareType.Between:
                    {
                        string[] data = featureData.Split('¬');
                        int fDataInit = Convert.ToInt32(data[0]);
                        int fDataFinal = Convert.ToInt32(data[1]);

                        return (fDataInit <= jobData && fDataFinal >= jobData);
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Commas are turned into dots and parsed with the invariant culture, so "2,5" and "2.5"
        /// both mean 2.5 whatever the host culture. Between follows the same inclusive rule as the
        /// integer version.
        /// </summary>
        protected bool CompareDecimal(int compareTypeID, string featureData, decimal jobData)
        {
            decimal fData = 0;

            if (compareTypeID != (int)CompareType.Between)
            {
                fData = Convert.ToDecimal(featureData.Replace(",", "."), CultureInfo.InvariantCulture);
            }

            switch (compareTypeID)
            {
                case (int)CompareType.Equal:
                    {
                        return (jobData == fData);
                    }
                case (int)CompareType.NotEqual:
                    {
                        return (jobData != fData);
                    }
                case (int)CompareType.GreaterThan:
                    {
                        return (jobData > fData);
                    }
                case (int)CompareType.EqualOrGreaterThan:
                    {
                        return (jobData >= fData);
                    }
                case (int)CompareType.LessThan:
                    {
                        return (jobData < fData);
                    }
                case (int)CompareType.EqualOrLessThan:
                    {
                        return (jobData <= fData);
                    }
                case (int)CompareType.Between:
                    {
                        string[] data = featureData.Split('¬');
                        decimal fDataInit = Convert.ToDecimal(data[0].Replace(",", "."), CultureInfo.InvariantCulture);
                        decimal fDataFinal = Convert.ToDecimal(data[1].Replace(",", "."), CultureInfo.InvariantCulture);

                        return (fDataInit <= jobData && fDataFinal >= jobData);
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Only Equal, NotEqual and Between are handled here; any other compare type returns false.
        /// The initial Friday is replaced for single-value types and not read for Between.
        /// </summary>
        protected bool CompareDayOfWeek(int compareTypeID, string featureData, DayOfWeek jobData)
        {
            DayOfWeek fData = DayOfWeek.Friday;

            if (compareTypeID != (int)CompareType.Between)
            {
                fData = (DayOfWeek)(Convert.ToInt32(featureData));
            }

            switch (compareTypeID)
            {
                case (int)CompareType.Equal:
                    {
                        return (jobData == fData);
                    }
                case (int)CompareType.NotEqual:
                    {
                        return (jobData != fData);
                    }
                case (int)CompareType.Between:
                    {
                        string[] data = featureData.Split('¬');
                        int fDataInit = Convert.ToInt32(data[0]);
                        int fDataFinal = Convert.ToInt32(data[1]);

                        // An ascending range is inclusive; a descending one wraps across the week.
                        // Example: "6¬1" with Sunday (0) gives 6<=0 false or 1>=0 true, so it
                        // matches; Wednesday (3) gives false on both and is rejected.
                        if (fDataInit <= fDataFinal)
                        {
                            return (fDataInit <= (int)jobData && fDataFinal >= (int)jobData); //Sunday < Saturday
                        }
                        else
                        {
                            return (fDataInit <= (int)jobData || fDataFinal >= (int)jobData); //Saturday to Sunday
                        }
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Only Between is handled and any other type returns false. The "HH:mm" bounds are built
        /// on today's date and compared as full DateTime values, so the date part of jobTime counts
        /// as well.
        /// </summary>
        protected bool CompareTime(int compareTypeID, string featureData, DateTime jobTime)
        {
            if (compareTypeID == (int)CompareType.Between)
            {
                string[] data = featureData.Split('¬');

                string[] data1 = data[0].Split(':');
                string[] data2 = data[1].Split(':');

                DateTime dInit, dEnd;
                
                var curDate = DateTime.Today;
                curDate = curDate.AddHours(Convert.ToDouble(data1[0]));
                dInit = curDate.AddMinutes(Convert.ToDouble(data1[1]));

                curDate = DateTime.Today;
                curDate = curDate.AddHours(Convert.ToDouble(data2[0]));
                dEnd = curDate.AddMinutes(Convert.ToDouble(data2[1]));

                // A start later than the end means a range across midnight, so either side
                // matches. Example: "22:00¬06:00" accepts 23:30 and 05:00 today but rejects 12:00.
                if (dInit > dEnd)
                {
                    return (jobTime.CompareTo(dInit) >= 0 || jobTime.CompareTo(dEnd) <= 0);
                }

                return (jobTime.CompareTo(dInit) >= 0 && jobTime.CompareTo(dEnd) <= 0);
            }

            return false;
        }
    }
}
