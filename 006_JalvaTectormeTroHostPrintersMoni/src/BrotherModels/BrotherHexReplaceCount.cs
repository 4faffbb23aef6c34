/*
 * Turns a delimited hex token string into BrotherHexReplaceCount records with the same steps as
 * the next-care parser. It trims, strips a leading '-', character code 92 or a "5c" prefix and a
 * trailing '-', and drops a two-, three- or four-token header chosen by the first token. The rest
 * is cut into whole groups, each giving an id, a tag, a length and a value built from Length
 * tokens and kept as read. A group that fails to parse returns null, while input too short to
 * index or to lose its header throws instead.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class BrotherHexReplaceCount
    {
        public BrotherHexReplaceCountID Id { get; set; }
        public byte Tag { get; set; }
        public byte Length { get; set; }
        public int Value { get; set; }

        public static List<BrotherHexReplaceCount> Split(string hexCode, char splitter, int groups)
        {
            List<BrotherHexReplaceCount> brotherhexReplaceCountList = new List<BrotherHexReplaceCount>();
            // The trims and index checks sit outside the try blocks, so an empty string or a
            // single "5" throws rather than returning null.
            hexCode = hexCode.TrimEnd().TrimStart();
            if (hexCode[0] == '-' || hexCode[0] == Convert.ToChar(92))
                hexCode = hexCode.Remove(0, 1);
            if (hexCode[hexCode.Length - 1] == '-')
                hexCode = hexCode.Remove(hexCode.Length - 1, 1);
            if (hexCode[0].ToString() == "5")
                if (hexCode[1].ToString().ToLower() == "c")
                    hexCode = hexCode.Remove(0, 3);
            string[] hexStringArray = hexCode.Split(splitter);

            // E.g. "08-AA-BB-CC-71-01-02-00-05" loses four tokens; with groups 5 the remaining row
            // gives Id 0x71, Tag 1, Length 2 and Value "0005" = 5.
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
                // A group size above the token count gives zero rows and an empty, non-null list.
                string[,] hexCodeGroup = new string[Math.Abs(hexStringArray.Length / groups), groups];
                int hexStringIndex = 0;
                if (hexCodeGroup.Length > 0)
                {
                    try
                    {
                        // Tokens are copied in order into the whole groups.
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
                            BrotherHexReplaceCount brotherHexNextCareHolder = new BrotherHexReplaceCount();
                            brotherHexNextCareHolder.Id = (BrotherHexReplaceCountID)byte.Parse(hexCodeGroup[i, 0], System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherHexNextCareHolder.Tag = byte.Parse(hexCodeGroup[i, 1], System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherHexNextCareHolder.Length = byte.Parse(hexCodeGroup[i, 2], System.Globalization.NumberStyles.AllowHexSpecifier);
                            string value = string.Empty;
                            for (int j = 0; j < brotherHexNextCareHolder.Length; j++)
                                value += hexCodeGroup[i, 3 + j];
                            // Parsing hex into an int reads "FFFFFFFF" as -1; more than eight hex
                            // digits overflow and the catch returns null.
                            brotherHexNextCareHolder.Value = int.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
                            brotherhexReplaceCountList.Add(brotherHexNextCareHolder);
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            return brotherhexReplaceCountList;
        }
    }
}
