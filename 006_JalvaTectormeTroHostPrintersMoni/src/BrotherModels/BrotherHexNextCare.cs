/*
 * Turns a delimited string of hex byte tokens into BrotherHexNextCare records, one for each whole
 * group of tokens. Split strips the same framing characters as BrotherHexInfo. It then drops a
 * header of four, three or two tokens when the first token is "08", "00" or "04", and groups and
 * parses the rest. Each record takes an id, tag and length from its first three tokens and a value
 * from the next Length tokens, and that value is stored without rewriting. A failure inside
 * grouping or parsing returns null.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class BrotherHexNextCare
    {
        public BrotherHexNextCareID Id { get; set; }
        public byte Tag { get; set; }
        public byte Length { get; set; }
        public int Value { get; set; }

        public static List<BrotherHexNextCare> Split(string hexCode, char splitter, int groups)
        {
            List<BrotherHexNextCare> brotherhexNextCareList = new List<BrotherHexNextCare>();
            // Null, empty or whitespace-only input throws here or at the next index, since these
            // steps run before the try blocks.
            hexCode = hexCode.TrimEnd().TrimStart();
            if (hexCode[0] == '-' || hexCode[0] == Convert.ToChar(92))
                hexCode = hexCode.Remove(0, 1);
            if (hexCode[hexCode.Length - 1] == '-')
                hexCode = hexCode.Remove(hexCode.Length - 1, 1);
            if (hexCode[0].ToString() == "5")
                if (hexCode[1].ToString().ToLower() == "c")
                    hexCode = hexCode.Remove(0, 3);
            string[] hexStringArray = hexCode.Split(splitter);
            // The header test is an exact, case-sensitive match on the first token; any other
            // token leaves all tokens in place. If there are fewer tokens than the header size,
            // the negative array length throws outside any catch.
            if (hexStringArray[0] == "08")
            {
                string[] hexStringCortado = new string[hexStringArray.Length - 4];
                Array.Copy(hexStringArray, 4, hexStringCortado, 0, hexStringArray.Length - 4);
                hexStringArray = null;
                hexStringArray = hexStringCortado;
            }
            else if (hexStringArray[0] == "00")
            {
                string[] hexStringCortado = new string[hexStringArray.Length - 3];
                Array.Copy(hexStringArray, 3, hexStringCortado, 0, hexStringArray.Length - 3);
                hexStringArray = null;
                hexStringArray = hexStringCortado;
            }
            else if (hexStringArray[0] == "04")
            {
                string[] hexStringCortado = new string[hexStringArray.Length - 2];
                Array.Copy(hexStringArray, 2, hexStringCortado, 0, hexStringArray.Length - 2);
                hexStringArray = null;
                hexStringArray = hexStringCortado;
            }

            if (hexStringArray.Length != 0)
            {
                // With integer division, e.g. 14 tokens and groups 6 give 2 rows, and the last 2
                // tokens are ignored; less than one full group gives an empty list.
                string[,] hexCodeGroup = new string[Math.Abs(hexStringArray.Length / groups), groups];
                int hexStringIndex = 0;
                if (hexCodeGroup.Length > 0)
                {
                    try
                    {
                        // Tokens fill the groups row by row; a record whose value slots run past
                        // its group fails in parsing and the call returns null.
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
                            BrotherHexNextCare brotherHexNextCareHolder = new BrotherHexNextCare();
                            brotherHexNextCareHolder.Id = (BrotherHexNextCareID)byte.Parse(hexCodeGroup[i, 0], System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherHexNextCareHolder.Tag = byte.Parse(hexCodeGroup[i, 1], System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherHexNextCareHolder.Length = byte.Parse(hexCodeGroup[i, 2], System.Globalization.NumberStyles.AllowHexSpecifier);
                            string value = string.Empty;
                            // Value tokens start at column 3, e.g. Length 3 with "00", "27" and
                            // "10" gives "002710" = 10000. Length 0 leaves an empty string that
                            // fails to parse, so the call returns null.
                            for (int j = 0; j < brotherHexNextCareHolder.Length; j++)
                                value += hexCodeGroup[i, 3 + j];
                            brotherHexNextCareHolder.Value = int.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherhexNextCareList.Add(brotherHexNextCareHolder);
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            return brotherhexNextCareList;
        }
    }
}
