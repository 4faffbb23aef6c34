/*
 * Parses a CachePrintersDevicesGroups JSON message into a List<WsPrinterDeviceGroup>, one group
 * per ListObjects element. Each group reads its flat cost fields, then walks its own PaperSizeList
 * array to build the per-paper-size cost entries. Everything after the ObjectName check sits in
 * one try, so a fault in any group or paper size is logged to the event log and surfaces as
 * JsonFormatException, with no partial list returned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class PrinterDeviceGroupJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<WsPrinterDeviceGroup>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintersDevicesGroups")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new WsPrinterDeviceGroup();

                    obj.PrinterDeviceGroupID = (int)item["PrinterDeviceGroupID"];
                    obj.PrinterDeviceGroupName = (string)item["PrinterDeviceGroupName"];
                    // Decimal casts accept JSON numbers or numeric strings; a null or missing cost
                    // throws and fails the whole message.
                    obj.CostScan = (decimal)item["CostScan"];
                    obj.CostSentFax = (decimal)item["CostSentFax"];
                    obj.CostColorLevelID = (int)item["CostColorLevelID"];
                    obj.CostLevel1 = (decimal)item["CostLevel1"];
                    obj.CostLevel2 = (decimal)item["CostLevel2"];
                    obj.CostLevel3 = (decimal)item["CostLevel3"];
                    obj.IsDefault = Convert.ToBoolean((string)item["IsDefault"]);

                    // The list is created before the loop, so a group whose PaperSizeList array is
                    // empty ends up with an empty list rather than null.
                    obj.PaperSizeList = new List<PaperSizeList>();

                    // The PaperSizeList key is required: if it is absent the cast yields null and
                    // the foreach throws.
                    foreach (var paperSize in (JArray)item["PaperSizeList"])
                    {
                        var paperSizeListObj = new PaperSizeList();

                        paperSizeListObj.PaperSizeID = (int)paperSize["PaperSizeID"];
                        paperSizeListObj.CostMono = (decimal)paperSize["CostMono"];
                        paperSizeListObj.CostColor = (decimal)paperSize["CostColor"];
                        paperSizeListObj.CostDuplexMono = (decimal)paperSize["CostDuplexMono"];
                        paperSizeListObj.CostDuplexColor = (decimal)paperSize["CostDuplexColor"];

                        obj.PaperSizeList.Add(paperSizeListObj);
                    }

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrinterDeviceGroupJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
