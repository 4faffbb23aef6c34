/*
 * Helpers that turn raw bytes into unsigned integers and reconcile level, capacity and percentage
 * fields on Supply objects. SetStatusAndLevel matches each supply against readings by colorant and
 * type, then copies or derives Level and StatusRemain depending on whether the reading's
 * description mentions Status, Life or Count, using SetPercentFromCount for counts.
 * SetLevelFromPercent derives Level from a percentage, or the percentage from Level, within a
 * single list.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public static class DeviceExtensions
    {
        /// <summary>
        /// Big-endian: bytes[0] is most significant, e.g. {0x00,0x01,0x02,0x03} gives 65536 + 512 +
        /// 3 = 66051; any other length throws.
        /// </summary>
        public static uint ToUInt32(byte[] bytes)
        {
            uint bigInt = 0;
            if (bytes.Length != 4)
                throw new Exception($"bytes must have{4.ToString()}bytes in total");
            for (int i = 0; i < bytes.Length; i++)
                bigInt += (uint)(bytes[i] * (uint)Math.Pow(256, 3 - i));
            return bigInt;
        }
        /// <summary>
        /// Same order over two bytes, e.g. {0x01,0xF4} gives 500.
        /// </summary>
        public static ushort ToUInt16(byte[] bytes)
        {
            ushort bigInt = 0;
            if (bytes.Length != 2)
                throw new Exception($"bytes must have{2.ToString()}bytes in total");
            for (int i = 0; i < bytes.Length; i++)
                bigInt += (ushort)(bytes[i] * (ushort)Math.Pow(256, 1 - i));
            return bigInt;
        }

        public static void SetLevelFromPercent(List<Supply> finalSuppliesList)
        {
            double currentLevelByPercent = 0;
            foreach (var supply in finalSuppliesList)
            {
                if (supply.StatusRemain > 0 && supply.MaxCapacity > 100)
                {
                    // Level is derived only while it is unset or still equals the percentage, e.g.
                    // MaxCapacity 3000 and StatusRemain 40 give Level 1200.
                    if(supply.Level <= 0 || supply.Level == supply.StatusRemain)
                    {
                        currentLevelByPercent = ((double)supply.MaxCapacity * (double)supply.StatusRemain) / 100;
                        // IsValueType is true for any double, so the capacity comparison alone
                        // picks the branch.
                        if (currentLevelByPercent.GetType().IsValueType && currentLevelByPercent <= supply.MaxCapacity)
                        {
                            supply.Level = (int)currentLevelByPercent;
                        }
                        else if (currentLevelByPercent > supply.MaxCapacity && currentLevelByPercent.GetType().IsValueType)
                        {
                            // A percentage over 100 would exceed capacity, so StatusRemain is
                            // recomputed from Level instead and Level is left as it was.
                            currentLevelByPercent = ((double)supply.Level / supply.MaxCapacity) * 100;
                            supply.StatusRemain = (int)currentLevelByPercent;
                        }
                    }
                }
                else
                {
                    // -3 is the value GetCorrectBrotherStatus writes for a toner-table id whose
                    // raw value is 1.
                    if(supply.Level == -3)
                    {
                        supply.StatusRemain = -3;
                    }
                }
            }
        }
        public static int SetPercentFromCount(Supply baseSupply,Supply HexSupply)
        {
            double percentCalc = 0;
            // Returns the percentage left, e.g. capacity 3000 and count 600 give 20 used and 80
            // returned; otherwise it returns 0, and a count above capacity gives a negative
            // result.
            if (baseSupply.MaxCapacity > 100 && HexSupply.Level > 0)
            {
                percentCalc = ((double)HexSupply.Level / baseSupply.MaxCapacity) * 100;                
                if (percentCalc.GetType().IsValueType)
                {
                    return 100 - (int)percentCalc;
                }
            }
            return (int)percentCalc;
        }

        public static void SetStatusAndLevel(List<Supply> sList, List<Supply> s43List)
        {
            foreach (Supply supply in s43List)
            {
                foreach (Supply hex in sList)
                {
                    // Every matching reading is applied in list order, so a later match can
                    // overwrite the StatusRemain set by an earlier one; a null ColorantValue
                    // throws.
                    if (supply.ColorantValue.ToLower() == hex.ColorantValue.ToLower() && supply.Type == hex.Type)
                    {
                        // The tests run Status, then Life, then Count, so a description containing
                        // more than one of these words takes the first branch.
                        if (hex.Description.Contains("Status"))
                        {
                            if (hex.Level <= 0 || hex.StatusRemain <= 0)
                            {
                                supply.StatusRemain = hex.Level;
                            }
                        }
                        else if (hex.Description.Contains("Life"))
                        {
                            if (supply.Level <= 0 && hex.Level > 0)
                            {
                                supply.Level = hex.Level;
                            }
                            supply.StatusRemain = hex.Level;
                        }
                        else if (hex.Description.Contains("Count"))
                        {
                            if (supply.Level <= 0)
                            {
                                // The reading is the count used, so the level left is the
                                // capacity less that count.
                                supply.Level = supply.MaxCapacity > 100 ? supply.MaxCapacity - hex.Level : hex.Level;
                                supply.StatusRemain = SetPercentFromCount(supply, hex);                                
                            }
                        }
                    }
                }
            }
        }
    }
}
