/*
 * Turns a delimited string of hex byte tokens into BrotherHexInfo records, one for each whole
 * group of tokens. Split strips framing characters and cuts the tokens into rows of `groups`
 * columns. From each row it reads an id, a tag, a length and a multi-token value, then passes the
 * record through GetCorrectBrotherStatus, which rewrites the value depending on which of two id
 * tables holds the id. Any failure while filling or parsing the rows makes Split return null
 * rather than a partial list.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class BrotherHexInfo
    {
        public BrotherHexId Id { get; set; }
        public byte Tag { get; set; }
        public byte Length { get; set; }
        public int Value { get; set; }

        /// <summary>
        /// A null, empty or all-space hexCode throws before any try block, as does a single "5",
        /// because this indexing runs outside the catch.
        /// </summary>
        public static List<BrotherHexInfo> Split(string hexCode, char splitter, int groups)
        {
            List<BrotherHexInfo> brotherhexInfoList = new List<BrotherHexInfo>();
            hexCode = hexCode.TrimEnd().TrimStart();
            // A leading '-' or character code 92 is dropped, and a trailing '-' on the next test,
            // so splitting yields no empty first or last token.
            if (hexCode[0] == '-' || hexCode[0] == Convert.ToChar(92))
                hexCode = hexCode.Remove(0, 1);
            if (hexCode[hexCode.Length - 1] == '-')
                hexCode = hexCode.Remove(hexCode.Length - 1, 1);
            // A string that starts with '5' and then 'c' or 'C' loses its first three characters,
            // e.g. "5C-31-01-..." becomes "31-01-...".
            if (hexCode[0].ToString() == "5")
                if (hexCode[1].ToString().ToLower() == "c")
                    hexCode = hexCode.Remove(0, 3);
            string[] hexStringArray = hexCode.Split(splitter);
            if (hexStringArray.Length != 0)
            {
                // The row count is an integer quotient, e.g. 23 tokens with groups 7 give 3 rows;
                // fewer tokens than groups give zero rows and an empty list.
                string[,] hexCodeGroup = new string[Math.Abs(hexStringArray.Length / groups), groups];
                int hexStringIndex = 0;
                if (hexCodeGroup.Length > 0)
                {
                    try
                    {
                        // Tokens fill the rows in order; tokens past the last whole group are
                        // left out.
                        for (int i = 0; i < hexCodeGroup.GetLength(0); i++)
                            for (int j = 0; j < groups; j++)
                            {
                                if (hexStringIndex >= hexStringArray.Length)
                                    break;
                                hexCodeGroup[i, j] = hexStringArray[hexStringIndex];
                                hexStringIndex++;
                            }
                    }
                    catch
                    {
                        return null;
                    }
                    try
                    {
                        for (int i = 0; i < hexCodeGroup.GetLength(0); i++)
                        {
                            BrotherHexInfo brotherHexInfoHolder = new BrotherHexInfo();
                            brotherHexInfoHolder.Id = (BrotherHexId)byte.Parse(hexCodeGroup[i, 0], System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherHexInfoHolder.Tag = byte.Parse(hexCodeGroup[i, 1], System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherHexInfoHolder.Length = byte.Parse(hexCodeGroup[i, 2], System.Globalization.NumberStyles.AllowHexSpecifier);
                            string value = string.Empty;
                            // Value tokens are joined as hex digits, e.g. Length 2 with "01" and
                            // "F4" gives "01F4" = 500; a Length running past the group, Length 0
                            // (empty string) or more than eight digits throws and returns null.
                            for (int j = 0; j < brotherHexInfoHolder.Length; j++)
                                value += hexCodeGroup[i, 3 + j];
                            brotherHexInfoHolder.Value = int.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
                            // Runs before Add, so the list holds rewritten values.
                            GetCorrectBrotherStatus(ref brotherHexInfoHolder);
                            brotherhexInfoList.Add(brotherHexInfoHolder);
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            return brotherhexInfoList;
        }

        private static void GetCorrectBrotherStatus(ref BrotherHexInfo info)
        {
            int[] tonerList = new int[] {
                49, 50, 51, 52, 53, 54, 55, 81, 82, 83, 85,
                86, 87, 88, 89, 99, 102, 104, 118, 119, 120, 127 };

            int[] setLifeValue = new int[] {
                65, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 121, 122,
                123, 124, 125, 128, 129, 130, 131, 132, 133, 161, 162, 163, 164
            };

            // For a tonerList id, 1 becomes -3, 2 becomes -100, 3, 5 or 6 become 0, and 4 becomes
            // -2; other values are unchanged.
            if (Array.IndexOf(tonerList, (int)info.Id) > -1)
            {
                if(info.Value == 1)
                {
                    info.Value = -3;
                }
                else if(info.Value == 2)
                {
                    info.Value = -100;
                }
                else if(info.Value == 3 || info.Value == 5 || info.Value == 6)
                {
                    info.Value = 0;
                }
                else if(info.Value == 4)
                {
                    info.Value = -2;
                }
            }
            else if (Array.IndexOf(setLifeValue, (int)info.Id) > -1)
            {
                // Integer division truncates, e.g. 8750 becomes 87; ids in neither table keep
                // their raw value.
                info.Value = info.Value / 100;
            }
        }
    }
}
