/*
 * Holds a mobile data-usage policy as strings and flags serialized under the XML root
 * MobilePolicy, and adds read-only properties that parse those strings each time they are read.
 * The derived values build on each other: the cycle-day properties read DataUsageCycleProp to
 * decide how DataUsageCycleDay is read, and the limit properties read their unit property to
 * choose MB or GB before calling UtilityClass.ConvertToBytes. None of the parsed values is cached,
 * so a change to a string property shows up on the next read of the value built from it.
 */
using System;
using System.Xml.Serialization;
using Utility.Enums;

namespace Utility.Model
{
    [Serializable]
    [XmlRootAttribute("MobilePolicy")]
    public class MobilePolicyModel
    {
        public MobilePolicyModel()
        {
            // XmlSerializer runs this constructor before filling properties, so a document without
            // an EnableDataUsage element leaves data usage enabled.
            EnableDataUsage = true;
        }

        public bool EnableDataUsage { get; set; }

        public string DataUsageCycle { get; set; }

        public string DataUsageCycleDay { get; set; }

        public string CustomNoOfDays { get; set; }

        public bool Warning { get; set; }

        public string WarningLimit { get; set; }

        public string WarningLimitType { get; set; }

        public bool Threshold { get; set; }

        public string ThresholdLimit { get; set; }

        public string ThresholdLimitType { get; set; }

        public bool AlertToMDM { get; set; }

        public bool AlertToDevice { get; set; }

        public bool AlertToEmail { get; set; }

        public string EmailAddress { get; set; }

        public string WarningEmailAddress { get; set; }

        public bool WarningAlertToEmail { get; set; }

        public bool WarningAlertToDevice { get; set; }

        public bool WarningBlockDataUsage { get; set; }

        public bool ThresholdBlockDataUsage { get; set; }

        public bool WarningAlertToMDM { get; set; }

        public bool WarningBlockDataProfile { get; set; }

        public bool BlockDataProfile { get; set; }

        public bool ApplyJobWarning { get; set; }

        public bool ApplyJobThreshold { get; set; }

        public string ApplyJobIdWarning { get; set; }

        public string ApplyJobIdThreshold { get; set; }

        [XmlIgnore]
        public int DataUsageCycleProp
        {
            get
            {
                // A blank or missing string gives -1, but text that is present and not a number
                // gives 0, because a failed TryParse writes 0 into result.
                var result = -1;
                if (!string.IsNullOrWhiteSpace(DataUsageCycle))
                    Int32.TryParse(DataUsageCycle, out result);
                return result;
            }
        }

        [XmlIgnore]
        public int CustomNoOfDaysProp
        {
            get
            {
                // Same rule as DataUsageCycleProp: -1 for blank, 0 for text that is not a number.
                var result = -1;
                if (!string.IsNullOrWhiteSpace(CustomNoOfDays))
                    Int32.TryParse(CustomNoOfDays, out result);
                return result;
            }
        }

        [XmlIgnore]
        public int WarningLimitTypeProp
        {
            get
            {
                // -1 here matches neither MB nor GB in WarningLimitProp, so a blank unit makes
                // that limit 0.
                var result = -1;
                if (!string.IsNullOrWhiteSpace(WarningLimitType))
                    Int32.TryParse(WarningLimitType, out result);
                return result;
            }
        }

        [XmlIgnore]
        public int ThresholdLimitTypeProp
        {
            get
            {
                // Read by ThresholdLimitProp to pick the unit, with the same -1 or 0 results as
                // the other parsed properties.
                var result = -1;
                if (!string.IsNullOrWhiteSpace(ThresholdLimitType))
                    Int32.TryParse(ThresholdLimitType, out result);
                return result;
            }
        }

        [XmlIgnore]
        public int DataUsageCycleDayProp
        {
            get
            {
                // The day is only read for Monthly or Weekly cycles; any other cycle, including
                // the -1 of a blank cycle, gives 0, and so does a day that fails to parse.
                var result = 0;
                if (DataUsageCycleProp == (int)Utility.Enums.DataUsageCycle.Monthly || DataUsageCycleProp == (int)Utility.Enums.DataUsageCycle.Weekly)
                {
                    if (!string.IsNullOrWhiteSpace(DataUsageCycleDay))
                        Int32.TryParse(DataUsageCycleDay, out result);
                }
                return result;
            }
        }

        [XmlIgnore]
        public DateTime DataUsageCycleDayCustom
        {
            get
            {
                // Only Custom cycles read DataUsageCycleDay as a date, in
                // day/month/four-digit-year order with the invariant culture; any other cycle, or
                // a date that fails to parse, gives DateTime.MinValue.
                var result = DateTime.MinValue;
                if (DataUsageCycleProp == (int)Utility.Enums.DataUsageCycle.Custom)
                {
                    if (!string.IsNullOrWhiteSpace(DataUsageCycleDay))
                        DateTime.TryParseExact(DataUsageCycleDay, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
                }
                return result;
            }
        }

        [XmlIgnore]
        public long WarningLimitProp
        {
            get
            {
                // Double.TryParse is called without a culture, so the current culture decides the
                // decimal separator, and text that fails to parse leaves limit at 0.
                double limit = 0;
                long result = 0;
                if (!string.IsNullOrWhiteSpace(WarningLimit))
                {
                    Double.TryParse(WarningLimit, out limit);

                    // Only MB and GB are converted; any other unit value returns 0 bytes even when
                    // a limit is set.
                    if (WarningLimitTypeProp == (int)DataUnit.MB)
                        return UtilityClass.ConvertToBytes(limit, DataUnit.MB);
                    else if (WarningLimitTypeProp == (int)DataUnit.GB)
                        return UtilityClass.ConvertToBytes(limit, DataUnit.GB);
                }
                return result;
            }
        }

        [XmlIgnore]
        public long ThresholdLimitProp
        {
            get
            {
                double limit = 0;
                long result = 0;
                if (!string.IsNullOrWhiteSpace(ThresholdLimit))
                {
                    // Works like WarningLimitProp, but reads ThresholdLimit and
                    // ThresholdLimitTypeProp.
                    Double.TryParse(ThresholdLimit, out limit);

                    if (ThresholdLimitTypeProp == (int)DataUnit.MB)
                        return UtilityClass.ConvertToBytes(limit, DataUnit.MB);
                    else if (ThresholdLimitTypeProp == (int)DataUnit.GB)
                        return UtilityClass.ConvertToBytes(limit, DataUnit.GB);
                }
                return result;
            }
        }
    }
}
