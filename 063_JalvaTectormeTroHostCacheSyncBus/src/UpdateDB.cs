/*
 * Writes parsed sync data into the local cache database. Updade receives a numeric id and casts
 * the object list to the type that id expects, then passes it to one handler per entity. Most
 * handlers look up each item by its key, insert it when missing and update it otherwise; several
 * first clear their table or remove rows the server no longer sends. Some handlers fetch the data
 * they depend on themselves. They pick an enterprise key from the server type, get content for
 * another id through SyncUpdateData, parse it with ParseFactory and pass the result back into
 * Updade. Users pull ids 2, 3 and 4; queues pull 7; devices pull 8; policies pull 15, 16, 13 and
 * 14. The two static fields hold the MPS address and a StatusApi, used only to decide whether
 * inventory policy parameters are also copied into host parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using CostAccounts = JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities.CostAccounts;
using DomainGroup = JalvaTec.tormeTro.Host.Cache.Business.DomainGroup;
using Machine = JalvaTec.tormeTro.Host.Cache.Business.Machine;
using PrinterQueue = JalvaTec.tormeTro.Host.Cache.Business.PrinterQueue;
using User = JalvaTec.tormeTro.Host.Cache.Business.User;
using PrinterDevice = JalvaTec.tormeTro.Host.Cache.Business.PrinterDevice;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Parameters = JalvaTec.tormeTro.Host.Business.Parameters;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

  /// <summary>
  /// Every member is static, and the only shared state is the two static fields below. Every
  /// database access creates a new repository instance for that single call.
  /// </summary>
  public class UpdateDB
  {
    /// <summary>
    /// Computed once by the static initializer from the settings current at that moment, so later
    /// settings changes do not reach it. For Local, or any server type the switch does not list, it
    /// stays empty.
    /// </summary>
    private static string serverAddress = GetMPSServerAddress();
    /// <summary>
    /// Built over serverAddress and used only by SavePolicyParameterInHostDB. On a Local server it
    /// is never called, because that check short-circuits first.
    /// </summary>
    private static StatusApi _statusApi = new StatusApi(serverAddress);
    /// <summary>
    /// Each id needs a matching runtime type: 1 takes a UserList, and the others take the
    /// List&lt;T&gt; named in their case. A mismatch throws InvalidCastException from the cast, and
    /// an id outside 1–20 does nothing. Handlers re-enter this method with other ids, so one call
    /// with id 1 also runs ids 2, 3 and 4.
    /// </summary>
    public static void Updade(object objectList, int id)
    {
      switch (id)
      {
        case 1:
          UpdadeUsers((UserList)objectList);
          break;

        case 2:
          UpdadeDomains((List<Domain>)objectList);
          break;

        case 3:
          UpdadeCostAccounts((List<CostAccounts>)objectList);
          break;

        case 4:
          UpdadeDomainGroup((List<DomainGroup>)objectList);
          break;

        case 5:
          UpdadePrinterDevice((List<PrinterDevice>)objectList);
          break;

        case 6:
          UpdadePrinterQueue((List<PrinterQueue>)objectList);
          break;

        case 7:
          UpdadeMachine((List<Machine>)objectList);
          break;

        case 8:
          UpdadeDeviceGroup((List<WsPrinterDeviceGroup>)objectList);
          break;

        case 9:
          UpdadeDeviceBillingRule((List<PrinterDeviceBillingRule>)objectList);
          break;

        case 10:
          UpdadePrintApplication((List<PrintApplication>)objectList);
          break;

        case 11:
          UpdadePrintQualities((List<PrintQualities>)objectList);
          break;

        case 12:
          UpdadePolicy((List<Policy>)objectList);
          break;

        case 13:
          UpdadeFeatureParameter((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyFeatureParameter>)objectList);
          break;

        case 14:
          UpdadePolicyMember((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyMember>)objectList);
          break;

        case 15:
          UpdadePolicyMessage((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyMessage>)objectList);
          break;

        case 16:
          UpdadePolicyBehaviorParameter((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyBehaviorParameter>)objectList);
          break;

        case 17:
          UpdadePolicyParameter((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyParameter>)objectList);
          break;

        case 18:
          UpdadeUserAlias((List<UserAlias>)objectList);
          break;

        case 19:
          UpdadeDeviceConsolidation((List<PrinterDeviceConsolidation>)objectList);
          break;

        case 20:
          UpdadeDriversQualities((List<DriversQualities>)objectList);
          break;
      }
    }

    /// <summary>
    /// Remove runs before the loop. A DriverID that is still found afterwards, for example one
    /// repeated in the list, goes through Update rather than Insert.
    /// </summary>
    private static void UpdadeDriversQualities(List<DriversQualities> objectList)
    {
      new RepositorioAdoDriversQualities().Remove();
      foreach (var o in objectList)
      {
        if (new RepositorioAdoDriversQualities().Retrieve(o.DriverID) == null)
        {
          new RepositorioAdoDriversQualities().Insert(o);
        }
        else
        {
          new RepositorioAdoDriversQualities().Update(o);
        }
      }
    }

    /// <summary>
    /// The order matters. Consolidation rows are cleared and every cached device is set to
    /// IsConsolidated = false before any device is marked again. A device the server no longer
    /// lists as consolidated therefore ends the pass unconsolidated.
    /// </summary>
    private static void UpdadeDeviceConsolidation(List<PrinterDeviceConsolidation> objectList)
    {
      new RepositorioAdoPrinterDeviceConsolidation().RemoveAll();
      foreach (var printerDevice in new RepositorioAdoPrinterDevice().RetrieveAll())
      {
        printerDevice.IsConsolidated = false;
        new RepositorioAdoPrinterDevice().Update(printerDevice);
      }

      foreach (var deviceConsolidation in objectList)
      {
        // PrinterDeviceConsolidatedID is the key for both lookups: the consolidation row and the
        // printer device itself.
        var printerDeviceConsolidation = new RepositorioAdoPrinterDeviceConsolidation().Retrieve(deviceConsolidation.PrinterDeviceConsolidatedID);
        var printerDevice = new RepositorioAdoPrinterDevice().Retrieve(deviceConsolidation.PrinterDeviceConsolidatedID);
        // A consolidation entry whose device is not cached is still stored below; only the flag
        // update is skipped.
        if (printerDevice != null)
        {
          printerDevice.IsConsolidated = true;
          new RepositorioAdoPrinterDevice().Update(printerDevice);
        }

        if (printerDeviceConsolidation == null)
        {
          new RepositorioAdoPrinterDeviceConsolidation().Insert(deviceConsolidation);
        }
        else
        {
          new RepositorioAdoPrinterDeviceConsolidation().Update(deviceConsolidation);
        }
      }
    }

    /// <summary>
    /// This is a full replace with no existence check, so every item in the list becomes one
    /// insert.
    /// </summary>
    private static void UpdadeUserAlias(List<UserAlias> objectList)
    {
      new RepositorioAdoUserAlias().Remove();

      foreach (var o in objectList)
      {
        new RepositorioAdoUserAlias().Insert(o);
      }
    }

    /// <summary>
    /// Parameters are matched by PolicyParameterName, not by an id. Each parameter is then offered
    /// to SavePolicyParameterInHostDB, whether it was inserted or updated.
    /// </summary>
    private static void UpdadePolicyParameter(List<JalvaTec.tormeTro.Host.Cache.Business.PolicyParameter> objectList)
    {
      foreach (var o in objectList)
      {
        if (new RepositorioAdoPolicyParameter().RetrieveByName(o.PolicyParameterName) == null)
        {
          new RepositorioAdoPolicyParameter().Insert(o);
        }
        else
        {
          new RepositorioAdoPolicyParameter().Update(o);
        }

        SavePolicyParameterInHostDB(o);
      }
    }

    private static void UpdadePolicyBehaviorParameter(List<JalvaTec.tormeTro.Host.Cache.Business.PolicyBehaviorParameter> objectList)
    {
      foreach (var policyBehaviorParameter in objectList)
      {
        if (new RepositorioAdoPolicyBehaviorParameter().Retrieve(policyBehaviorParameter.PolicyBehaviorParameterID) == null)
        {
          new RepositorioAdoPolicyBehaviorParameter().Insert(policyBehaviorParameter);
        }
        else
        {
          new RepositorioAdoPolicyBehaviorParameter().Update(policyBehaviorParameter);
        }
      }
    }

    /// <summary>
    /// New messages are inserted as received, even with empty text. An existing message that
    /// arrives with empty text takes the value of the PrintPolicyDefaultAlertMessage policy
    /// parameter. If that parameter is not cached, the stored message is left unchanged.
    /// </summary>
    private static void UpdadePolicyMessage(List<JalvaTec.tormeTro.Host.Cache.Business.PolicyMessage> objectList)
    {
      foreach (var o in objectList)
      {
        if (new RepositorioAdoPolicyMessage().Retrieve(o.PolicyMessageID) == null)
        {
          new RepositorioAdoPolicyMessage().Insert(o);
        }
        else if (!string.IsNullOrEmpty(o.MessageText))
        {
          new RepositorioAdoPolicyMessage().Update(o);
        }
        else
        {
          var policyParameter = new RepositorioAdoPolicyParameter().RetrieveByName("PrintPolicyDefaultAlertMessage");
          if (policyParameter != null)
          {
            o.MessageText = policyParameter.PolicyParameterValue;
            new RepositorioAdoPolicyMessage().Update(o);
          }
        }
      }
    }

    /// <summary>
    /// Remove is called first, then each member is inserted, or updated if its PolicyMemberID is
    /// still found. UpdadePolicyMembers also calls Remove before it fetches the data that ends up
    /// here.
    /// </summary>
    private static void UpdadePolicyMember(List<JalvaTec.tormeTro.Host.Cache.Business.PolicyMember> objectList)
    {
      new RepositorioAdoPolicyMember().Remove();

      foreach (var o in objectList)
      {
        if (new RepositorioAdoPolicyMember().Retrieve(o.PolicyMemberID) == null)
        {
          new RepositorioAdoPolicyMember().Insert(o);
        }
        else
        {
          new RepositorioAdoPolicyMember().Update(o);
        }
      }
    }

    /// <summary>
    /// This uses the same clear-then-upsert pattern as the members handler, keyed by
    /// PolicyFeatureParameterID.
    /// </summary>
    private static void UpdadeFeatureParameter(List<JalvaTec.tormeTro.Host.Cache.Business.PolicyFeatureParameter> objectList)
    {
      new RepositorioAdoPolicyFeatureParameter().Remove();

      foreach (var o in objectList)
      {
        if (new RepositorioAdoPolicyFeatureParameter().Retrieve(o.PolicyFeatureParameterID) == null)
        {
          new RepositorioAdoPolicyFeatureParameter().Insert(o);
        }
        else
        {
          new RepositorioAdoPolicyFeatureParameter().Update(o);
        }
      }
    }

    /// <summary>
    /// This is a plain upsert by PrintQualityID. Cached qualities missing from the list are not
    /// removed.
    /// </summary>
    private static void UpdadePrintQualities(List<PrintQualities> objectList)
    {
      foreach (var o in objectList)
      {
        if (new RepositorioAdoPrintQualities().Retrieve(o.PrintQualityID) == null)
        {
          new RepositorioAdoPrintQualities().Insert(o);
        }
        else
        {
          new RepositorioAdoPrintQualities().Update(o);
        }
      }
    }

    /// <summary>
    /// The properties table is cleared once, before the loop. Each application's properties are
    /// then inserted again after its own row is inserted or updated. Applications themselves are
    /// never removed here.
    /// </summary>
    private static void UpdadePrintApplication(List<PrintApplication> objectList)
    {
      new RepositorioAdoPrintApplicationProperties().Remove();

      foreach (var o in objectList)
      {
        if (new RepositorioAdoPrintApplication().Retrieve(o.PrintApplicationID) == null)
        {
          new RepositorioAdoPrintApplication().Insert(o);
          UpdadePrintApplicationProperties(o);
        }
        else
        {
          new RepositorioAdoPrintApplication().Update(o);
          UpdadePrintApplicationProperties(o);
        }
      }
    }

    /// <summary>
    /// Properties are inserted with no existence check. The method therefore depends on the Remove
    /// call in UpdadePrintApplication having run earlier in the same pass.
    /// </summary>
    private static void UpdadePrintApplicationProperties(PrintApplication printApplication)
    {
      foreach (var o in printApplication.Properties)
      {
        new RepositorioAdoPrintApplicationProperties().Insert(o);
      }
    }

    /// <summary>
    /// Billing rules are cleared with RemoveAll and then upserted by BillingRuleID.
    /// </summary>
    private static void UpdadeDeviceBillingRule(List<PrinterDeviceBillingRule> objectList)
    {
      new RepositorioAdoPrinterDeviceBillingRule().RemoveAll();

      foreach (var o in objectList)
      {
        if (new RepositorioAdoPrinterDeviceBillingRule().Retrieve(o.BillingRuleID) == null)
        {
          new RepositorioAdoPrinterDeviceBillingRule().Insert(o);
        }
        else
        {
          new RepositorioAdoPrinterDeviceBillingRule().Update(o);
        }
      }
    }

    /// <summary>
    /// Groups are cleared, then each web-service group is mapped and inserted only when its id is
    /// not found; there is no update branch. Costs are not cleared. Each group's paper-size costs
    /// are upserted by (group id, paper size) even when the group row already existed.
    /// </summary>
    private static void UpdadeDeviceGroup(List<WsPrinterDeviceGroup> objectList)
    {
      new RepositorioAdoPrinterDeviceGroup().RemoveAll();

      foreach (var wsPrinterDeviceGroup in objectList)
      {
        var printerDeviceGroup = GetPrinterGroup(wsPrinterDeviceGroup);

        if (new RepositorioAdoPrinterDeviceGroup().Retrieve(printerDeviceGroup.PrinterDeviceGroupID) == null)
        {
          new RepositorioAdoPrinterDeviceGroup().Insert(printerDeviceGroup);
        }

        UpdadeCosts(wsPrinterDeviceGroup.PaperSizeList, wsPrinterDeviceGroup.PrinterDeviceGroupID);
      }
    }

    /// <summary>
    /// Each Costs row is keyed by the pair (printerDeviceGroupId, PaperSizeID). An existing pair is
    /// overwritten with the four cost values from the server.
    /// </summary>
    private static void UpdadeCosts(List<PaperSizeList> wsPrinterDeviceGroup, int printerDeviceGroupId)
    {
      foreach (var costs in GetCost(wsPrinterDeviceGroup, printerDeviceGroupId))
      {
        if (new RepositorioAdoCosts().RetrieveByGroupIDAndPaperSizeID(printerDeviceGroupId, costs.PaperSizeID) == null)
        {
          new RepositorioAdoCosts().Insert(costs);
        }
        else
        {
          new RepositorioAdoCosts().Update(costs);
        }
      }
    }

    /// <summary>
    /// Builds one Costs per paper-size entry, each stamped with the same group id. An empty list
    /// yields an empty result, so UpdadeCosts writes nothing. A null list throws when the foreach
    /// starts.
    /// </summary>
    private static List<Costs> GetCost(List<PaperSizeList> sizeLists, int printerDeviceGroupId)
    {
      var list = new List<Costs>();

      foreach (var paperSizeList in sizeLists)
      {
        var costs = new Costs();
        costs.PrinterDeviceGroupID = printerDeviceGroupId;
        costs.PaperSizeID = paperSizeList.PaperSizeID;
        costs.CostMono = paperSizeList.CostMono;
        costs.CostColor = paperSizeList.CostColor;
        costs.CostDuplexMono = paperSizeList.CostDuplexMono;
        costs.CostDuplexColor = paperSizeList.CostDuplexColor;
        list.Add(costs);
      }

      return list;
    }

    /// <summary>
    /// Copies the group's identity, default flag and scan, fax and level costs. Paper-size costs
    /// are not copied here; GetCost handles them.
    /// </summary>
    private static PrinterDeviceGroup GetPrinterGroup(WsPrinterDeviceGroup wsPrinterDeviceGroup)
    {
      var printerDeviceGroup = new PrinterDeviceGroup();
      printerDeviceGroup.PrinterDeviceGroupID = wsPrinterDeviceGroup.PrinterDeviceGroupID;
      printerDeviceGroup.PrinterDeviceGroupName = wsPrinterDeviceGroup.PrinterDeviceGroupName;
      printerDeviceGroup.IsDefault = wsPrinterDeviceGroup.IsDefault;
      printerDeviceGroup.CostScan = wsPrinterDeviceGroup.CostScan;
      printerDeviceGroup.CostSentFax = wsPrinterDeviceGroup.CostSentFax;
      printerDeviceGroup.CostColorLevelID = wsPrinterDeviceGroup.CostColorLevelID;
      printerDeviceGroup.CostLevel1 = wsPrinterDeviceGroup.CostLevel1;
      printerDeviceGroup.CostLevel2 = wsPrinterDeviceGroup.CostLevel2;
      printerDeviceGroup.CostLevel3 = wsPrinterDeviceGroup.CostLevel3;
      return printerDeviceGroup;
    }

    /// <summary>
    /// Machines are upserted by MachineID. Cached machines absent from the list are kept.
    /// </summary>
    private static void UpdadeMachine(List<Machine> objectList)
    {
      foreach (var machine in objectList)
      {
        if (new RepositorioAdoMachine().Retrieve(machine.MachineID) == null)
        {
          new RepositorioAdoMachine().Insert(machine);
        }
        else
        {
          new RepositorioAdoMachine().Update(machine);
        }
      }
    }

    /// <summary>
    /// Machines are refreshed through id 7 first, so the machine rows are current before any queue
    /// is inserted or updated.
    /// </summary>
    private static void UpdadePrinterQueue(List<PrinterQueue> objectList)
    {
      UpdadeMachines();

      foreach (var printerQueue in objectList)
      {
        if (new RepositorioAdoPrinterQueue().Retrieve(printerQueue.PrinterQueueID) == null)
        {
          new RepositorioAdoPrinterQueue().Insert(printerQueue);
        }
        else
        {
          new RepositorioAdoPrinterQueue().Update(printerQueue);
        }
      }
    }

    /// <summary>
    /// Fetches and applies machine data (id 7) in the same way the other fetch helpers below do for
    /// their ids.
    /// </summary>
    private static void UpdadeMachines()
    {
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      // Cloud uses the cloud enterprise key. Hybrid uses the 360 key only when
      // IsUseEnterpriseKeyFor360 is set, and an empty key otherwise. Local uses an empty key, and
      // any other server type keeps the initial empty string.
      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      // dataVersion is filled by GetData but is not used afterwards.
      var content = syncUpdateData.GetData(enterpriseKey, 7, out dataVersion);
      // The parser for id 7 must return a List<Machine>, or the cast in Updade throws.
      Updade(ParseFactory.CreateParse(7).Parse(content), 7);
    }

    /// <summary>
    /// The order matters. Groups are reloaded through id 8, which clears and rebuilds them. Next,
    /// devices the server no longer sends are moved to the default group and have ForceColor reset.
    /// Only then are the incoming devices written. Both of those passes compare the incoming list
    /// against the cache as it stood before this write.
    /// </summary>
    private static void UpdadePrinterDevice(List<PrinterDevice> objectList)
    {
      UpdateDevicesGroups();
      UpdatePrintersDevicesGroups(objectList);
      UpdateForceColor(objectList);

      foreach (var printerDevice in objectList)
      {
        // Existence is checked with RetrievePrinterDevice here, while the helper passes load
        // devices with Retrieve.
        if (new RepositorioAdoPrinterDevice().RetrievePrinterDevice(printerDevice.PrinterDeviceID) == null)
        {
          new RepositorioAdoPrinterDevice().Insert(printerDevice);
        }
        else
        {
          new RepositorioAdoPrinterDevice().Update(printerDevice);
        }
      }
    }

    /// <summary>
    /// Sets ForceColor to 0 for every cached device whose ID is not in objectList. Example: if the
    /// cache holds devices 1, 2 and 3 and the server sends only 2, devices 1 and 3 are updated with
    /// ForceColor 0.
    /// </summary>
    private static void UpdateForceColor(List<PrinterDevice> objectList)
    {
      var printerDevices = new RepositorioAdoPrinterDevice()
        .RetrieveAll()
        .Select(printerDevice => printerDevice.PrinterDeviceID)
        .ToList();

      // This query is deferred, so each Contains call below walks objectList again.
      var printersList = objectList.Select(device => device.PrinterDeviceID);

      foreach (var printerDevice in printerDevices
        .Where(printerId => !printersList.Contains(printerId))
        .Select(printerId => new RepositorioAdoPrinterDevice().Retrieve(printerId)))
      {
        printerDevice.ForceColor = 0;
        new RepositorioAdoPrinterDevice().Update(printerDevice);
      }
    }

    /// <summary>
    /// Moves cached devices that the server did not send to the default group, unless they are
    /// already in it. A device with no group counts as not being in the default group. If
    /// RetrieveDefault returns null, the property access throws.
    /// </summary>
    private static void UpdatePrintersDevicesGroups(List<PrinterDevice> objectList)
    {
      var printerDevices = new RepositorioAdoPrinterDevice()
        .RetrieveAll()
        .Where(printerDevice => printerDevice.PrinterDeviceGroup == null || !printerDevice.PrinterDeviceGroup.IsDefault)
        .Select(printerDevice => printerDevice.PrinterDeviceID)
        .ToList();

      var printersList = objectList.Select(device => device.PrinterDeviceID);

      foreach (var printerDevice in printerDevices
        .Where(printerId => !printersList.Contains(printerId))
        .Select(printerId => new RepositorioAdoPrinterDevice().Retrieve(printerId)))
      {
        // The assigned group object carries only the default group's id, which is enough for
        // Update to relink the device.
        printerDevice.PrinterDeviceGroup = new PrinterDeviceGroup();
        printerDevice.PrinterDeviceGroup.PrinterDeviceGroupID =
          new RepositorioAdoPrinterDeviceGroup().RetrieveDefault().PrinterDeviceGroupID;
        new RepositorioAdoPrinterDevice().Update(printerDevice);
      }
    }

    /// <summary>
    /// Fetches and applies printer device groups (id 8). It runs before any device is touched, so
    /// the default group looked up later comes from the fresh data.
    /// </summary>
    private static void UpdateDevicesGroups()
    {
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      // The parser for id 8 must return a List<WsPrinterDeviceGroup> to match the cast in Updade.
      var content = syncUpdateData.GetData(enterpriseKey, 8, out dataVersion);
      Updade(ParseFactory.CreateParse(8).Parse(content), 8);
    }

    /// <summary>
    /// Domain groups are never removed here. An existing group is rewritten only when its Name or
    /// its domain id differs from the cached copy. Both Domain references must be non-null for that
    /// comparison.
    /// </summary>
    private static void UpdadeDomainGroup(List<DomainGroup> objectList)
    {
      var loaclDomainGroupListInsert = new List<DomainGroup>();
      foreach (var domainGroup in objectList)
      {
        var localDomainGroup = new RepositorioAdoDomainGroup().Retrieve(domainGroup.DomainGroupID);
        if (localDomainGroup == null)
        {
          // With SQL CE, new groups are collected for the bulk insert below instead of being
          // inserted one by one.
          if (JalvaTec.tormeTro.Host.Cache.Business.Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
            loaclDomainGroupListInsert.Add(domainGroup);
          else
            new RepositorioAdoDomainGroup().Insert(domainGroup);
        }
        else if (domainGroup.Name != localDomainGroup.Name || domainGroup.Domain.DomainID != localDomainGroup.Domain.DomainID)
        {
          new RepositorioAdoDomainGroup().Update(domainGroup);
        }
      }

      // The bulk insert runs only on SQL CE, and only when at least one new group was collected.
      if (JalvaTec.tormeTro.Host.Cache.Business.Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition && loaclDomainGroupListInsert.Count > 0)
        new RepositorioAdoDomainGroup().InsertAll(loaclDomainGroupListInsert);
    }

    /// <summary>
    /// Domains are matched by Name, not by id. An existing row takes the server's DomainID and is
    /// written back through UpdateByName. Example: if local "CORP" has id 3 and the server sends
    /// "CORP" with id 7, the local row becomes id 7.
    /// </summary>
    private static void UpdadeDomains(List<Domain> objectList)
    {
      foreach (var domain in objectList)
      {
        var localDomain = new RepositorioAdoDomain().RetrieveByName(domain.Name);

        if (localDomain == null)
        {
          new RepositorioAdoDomain().Insert(domain);
        }
        else
        {
          localDomain.DomainID = domain.DomainID;
          new RepositorioAdoDomain().UpdateByName(localDomain);
        }
      }
    }

    /// <summary>
    /// If the server list is empty, nothing is removed; without this check every local user would
    /// fail the Contains test. Otherwise a user is deleted only when all of these hold: the id is
    /// absent from the server list, Pin is empty, and there is no physical access, local pass or
    /// sync balances record for it.
    /// </summary>
    private static void RemoveUsers(List<int> usersIDsOnServer)
    {
      if (usersIDsOnServer.Count == 0)
      {
        return;
      }

      foreach (var user in new RepositorioAdoUser()
        .RetrieveAll()
        .Where(
          user =>
            !usersIDsOnServer.Contains(user.UserID) && String.IsNullOrEmpty(user.Pin) &&
            new RepositorioAdoUserPhysicalAccess().RetrieveByUser(user.UserID) == null &&
            new RepositorioAdoUserLocalPass().Retrieve(user.UserID) == null && new RepositorioAdoSyncBalancesValues().RetrieveByUserId(user.UserID) == null))
      {
        new RepositorioAdoUser().RemoveByUserId(user.UserID);
      }
    }

    /// <summary>
    /// The order matters. First, users the server dropped are removed. Next, domains (2), cost
    /// accounts (3) and domain groups (4) are refreshed so that the rows users refer to are
    /// current. Then all user–group links and release quotas are cleared. Finally each user is
    /// upserted and its links and quota are written again.
    /// </summary>
    private static void UpdadeUsers(UserList objectList)
    {
      RemoveUsers(new List<int>(objectList.Users.Select(user => user.UserID)));
      UpdadeDomain();
      UpdadeCostAccount();
      UpdadeDomainGroups();
      new RepositorioAdoUserDomainGroup().RemoveAll();
      new RepositorioAdoReleaseStorageQuota().Remove();

      // The list-level quota is written before the per-user ones. A per-user quota with the same
      // UserID therefore updates that row instead of adding a second one.
      UpdateReleaseStorageQuota(objectList.ReleaseStorageQuota);

      foreach (var user in objectList.Users)
      {
        var localUser = new RepositorioAdoUser().Retrieve(user.UserID);

        if (localUser == null)
        {
          new RepositorioAdoUser().Insert(user);
          UpdadeUserDomainGroups(user.UserID, user.GroupsList);
        }
        else
        {
          // Existing users go through UpdateCacheUser rather than Update.
          new RepositorioAdoUser().UpdateCacheUser(user);
          UpdadeUserDomainGroups(user.UserID, user.GroupsList);
        }

        if (user.ReleaseStorageQuota != null)
        {
          UpdateReleaseStorageQuota(user.ReleaseStorageQuota);
        }
      }
    }

    /// <summary>
    /// Finds the quota by UserID. When a row exists, the incoming object takes that row's
    /// ReleaserStorageQuotaID, so Update targets the existing row instead of a new id.
    /// </summary>
    private static void UpdateReleaseStorageQuota(ReleaseStorageQuota releaseStorageQuota)
    {
      var localReleaseStorageQuota = new RepositorioAdoReleaseStorageQuota().RetrieveByUserId(releaseStorageQuota.UserID);
      if (localReleaseStorageQuota == null)
      {
        new RepositorioAdoReleaseStorageQuota().Insert(releaseStorageQuota);
        return;
      }

      releaseStorageQuota.ReleaserStorageQuotaID = localReleaseStorageQuota.ReleaserStorageQuotaID;
      new RepositorioAdoReleaseStorageQuota().Update(releaseStorageQuota);
    }

    /// <summary>
    /// Fetches and applies domain groups (id 4) for UpdadeUsers, before any user links are rebuilt.
    /// </summary>
    private static void UpdadeDomainGroups()
    {
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      var content = syncUpdateData.GetData(enterpriseKey, 4, out dataVersion);
      Updade(ParseFactory.CreateParse(4).Parse(content), 4);
    }

    /// <summary>
    /// Acts only when RetrieveAllByUser returns a list and groupsList has at least one id. An empty
    /// groupsList leaves the user with no links, because UpdadeUsers cleared them all beforehand. A
    /// null groupsList throws on Count.
    /// </summary>
    private static void UpdadeUserDomainGroups(int userId, List<int> groupsList)
    {
      var repositorioAdoUserDomainGroup = new RepositorioAdoUserDomainGroup();
      var localUserDomainGroupList = repositorioAdoUserDomainGroup.RetrieveAllByUser(userId);
      var loacalDomainGroupListInsert = new List<DomainGroup>();

      if (localUserDomainGroupList != null && groupsList.Count > 0)
      {
        repositorioAdoUserDomainGroup.Remove(userId);
        foreach (var UserDomainGroupID in groupsList)
        {
          // Each id from groupsList is stored in UserDomainGroupID, together with a User that
          // carries only the user id.
          var UserDomainGroup = new UserDomainGroup
          {
            User = new User { UserID = userId },
            UserDomainGroupID = UserDomainGroupID
          };

          // On SQL CE each new link is appended to the list returned by RetrieveAllByUser, and
          // that whole list goes to a single InsertAll after the loop.
          if (JalvaTec.tormeTro.Host.Cache.Business.Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
            localUserDomainGroupList.Add(UserDomainGroup);
          else
            repositorioAdoUserDomainGroup.Insert(UserDomainGroup);
        }
        if (JalvaTec.tormeTro.Host.Cache.Business.Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
          repositorioAdoUserDomainGroup.InsertAll(localUserDomainGroupList);
      }
    }

    /// <summary>
    /// Fetches and applies cost accounts (id 3) for UpdadeUsers. This also refreshes domains,
    /// accounts and permission rows through UpdadeCostAccounts.
    /// </summary>
    private static void UpdadeCostAccount()
    {
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      var content = syncUpdateData.GetData(enterpriseKey, 3, out dataVersion);
      Updade(ParseFactory.CreateParse(3).Parse(content), 3);
    }

    /// <summary>
    /// Fetches and applies domains (id 2) for UpdadeUsers.
    /// </summary>
    private static void UpdadeDomain()
    {
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      var content = syncUpdateData.GetData(enterpriseKey, 2, out dataVersion);
      Updade(ParseFactory.CreateParse(2).Parse(content), 2);
    }

    /// <summary>
    /// The order matters. Policies missing from the list lose their dependent rows first. Messages
    /// (15) and behavior parameters (16) are refreshed before the policies are written, and feature
    /// parameters (13) and members (14) after.
    /// </summary>
    private static void UpdadePolicy(List<Policy> objectList)
    {
      CleanPolicies(objectList);
      UpdadePoliciesMessages();
      UpdadePoliciesBehaviorsParameters();
      foreach (var policy in objectList)
      {
        if (new RepositorioAdoPolicy().Retrieve(policy.PolicyID) == null)
        {
          new RepositorioAdoPolicy().Insert(policy);
        }
        else
        {
          new RepositorioAdoPolicy().Update(policy);
        }
      }

      UpdadeFeatureParameters();
      UpdadePolicyMembers();
    }

    /// <summary>
    /// For each cached policy missing from objectList, this removes the policy's feature
    /// parameters, members, policy row, message and behavior parameters. A cached policy whose
    /// PolicyMessage is null makes the property access throw.
    /// </summary>
    private static void CleanPolicies(List<Policy> objectList)
    {
      var listPolicyIds = objectList.Select(policy => policy.PolicyID).ToList();
      foreach (var policyId in new RepositorioAdoPolicy().RetrieveAll().Select(policy => policy.PolicyID))
      {
        if (!listPolicyIds.Contains(policyId))
        {
          new RepositorioAdoPolicyFeatureParameter().RemoveByPolicyId(policyId);
          new RepositorioAdoPolicyMember().RemoveByPolicyId(policyId);
          // The message id has to be read here, because the policy row that holds it is deleted on
          // the next line.
          var policyMessageId = new RepositorioAdoPolicy().Retrieve(policyId).PolicyMessage.PolicyMessageID;
          new RepositorioAdoPolicy().RemoveByPolicyId(policyId);
          new RepositorioAdoPolicyMessage().RemoveById(policyMessageId);
          new RepositorioAdoPolicyBehaviorParameter().RemoveByPolicyId(policyId);
        }
      }
    }

    /// <summary>
    /// Members are removed before the fetch. UpdadePolicyMember calls Remove again before it
    /// inserts the parsed data.
    /// </summary>
    private static void UpdadePolicyMembers()
    {
      new RepositorioAdoPolicyMember().Remove();
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      var content = syncUpdateData.GetData(enterpriseKey, 14, out dataVersion);
      Updade(ParseFactory.CreateParse(14).Parse(content), 14);
    }

    /// <summary>
    /// Fetches and applies policy feature parameters (id 13) after the policies themselves are
    /// written.
    /// </summary>
    private static void UpdadeFeatureParameters()
    {
      var syncUpdateData = new SyncUpdateData();
      string dataVersion;
      string enterpriseKey = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          enterpriseKey =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          enterpriseKey = string.Empty;
          break;
      }

      var content = syncUpdateData.GetData(enterpriseKey, 13, out dataVersion);
      Updade(ParseFactory.CreateParse(13).Parse(content), 13);
    }

    /// <summary>
    /// Fetches and applies behavior parameters (id 16). The result is cast here as well as in
    /// Updade, so a wrong parser type throws at this line.
    /// </summary>
    private static void UpdadePoliciesBehaviorsParameters()
    {
      string dataVersionPoliciesBehaviorsParameters;
      string keyPolicyUser = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          keyPolicyUser = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          keyPolicyUser =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          keyPolicyUser = string.Empty;
          break;
      }

      var contentPoliciesBehaviorsParameters = new SyncUpdateData().GetData(keyPolicyUser, 16, out dataVersionPoliciesBehaviorsParameters);
      Updade((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyBehaviorParameter>)ParseFactory.CreateParse(16).Parse(contentPoliciesBehaviorsParameters), 16);
    }

    /// <summary>
    /// Fetches and applies policy messages (id 15), which fall back to the default alert text when
    /// empty.
    /// </summary>
    private static void UpdadePoliciesMessages()
    {
      string dataVersionPoliciesMessages;
      string keyPolicyUser = "";

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
          keyPolicyUser = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
          keyPolicyUser =
            JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
              ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
              : string.Empty;
          break;

        case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
          keyPolicyUser = string.Empty;
          break;
      }

      var contentPoliciesMessages = new SyncUpdateData().GetData(keyPolicyUser, 15, out dataVersionPoliciesMessages);
      Updade((List<JalvaTec.tormeTro.Host.Cache.Business.PolicyMessage>)ParseFactory.CreateParse(15).Parse(contentPoliciesMessages), 15);
    }

    /// <summary>
    /// Each CostAccounts entry is processed in four steps. First its domains are upserted by name,
    /// then accounts the server dropped are removed. Next, accounts are inserted or, when Code or
    /// Name changed, updated. Last, each AccountsList entry gets a placeholder user if needed, and
    /// its permission rows are brought in line with the server.
    /// </summary>
    private static void UpdadeCostAccounts(List<CostAccounts> objectList)
    {
      foreach (var costAccounts in objectList)
      {
        foreach (var domain in costAccounts.DomainsList)
        {
          // Unlike UpdadeDomains, this passes the incoming domain object itself to UpdateByName.
          if (new RepositorioAdoDomain().RetrieveByName(domain.Name) == null)
          {
            new RepositorioAdoDomain().Insert(domain);
          }
          else
          {
            new RepositorioAdoDomain().UpdateByName(domain);
          }
        }

        RemoveAccounts(costAccounts.CostAccountsList);
        // Snapshot taken after RemoveAccounts. Accounts are matched by AccountID, and one whose
        // Code and Name are both unchanged is not written.
        var localAccountsLists = new RepositorioAdoAccount().RetrieveAll();
        foreach (var account in costAccounts.CostAccountsList)
        {
          var localAccount = localAccountsLists.Find(accountDb => accountDb.AccountID == account.AccountID);

          if (localAccount == null)
          {
            new RepositorioAdoAccount().Insert(account);
            localAccountsLists.Remove(account);
          }
          else if (localAccount.Code != account.Code || localAccount.Name != account.Name)
          {
            new RepositorioAdoAccount().Update(account);
          }
        }

        // A user is created only when no cached user matches both LogonName and DomainID, and the
        // entry's AccountID is positive. Example: LogonName "ana", DomainID 2 and AccountID 15
        // with no cached match gives a user with UserID 15, AccountID -1 and domain 2.
        var localUserLists = new RepositorioAdoUser().RetrieveAll();
        foreach (var accountsList in costAccounts.AccountsList)
        {
          if (localUserLists.Find(userdb => userdb.LogonName == accountsList.LogonName && userdb.Domain.DomainID == accountsList.DomainID) == null &&
              accountsList.AccountID > 0)
          {
            var user = new User
            {
              AccountID = -1,
              UserID = accountsList.AccountID,
              LogonName = accountsList.LogonName,
              Domain = new Domain
              {
                DomainID = accountsList.DomainID
              }
            };

            new RepositorioAdoUser().Insert(user);
          }

          // One instance is reused for every id in CostAccountIDList. The permission rows are
          // reloaded for every AccountsList entry, and the removal passes below run before this
          // entry's rows are upserted.
          var useranPermissionAccount = new UserPermissionAccount();
          var listOfUserPermissionAccounts = new RepositorioAdoUsersPermissionAccounts().RetrieveAll();
          var permissionAccountsUserIds = listOfUserPermissionAccounts.Select(permissionAccounts => permissionAccounts.AccountID);
          var costAccountIDs = costAccounts.CostAccountsList.Select(accountserver => accountserver.AccountID);
          // In AccountsList, AccountID is used as the user id. It becomes UserID for both the
          // placeholder user and the permission rows.
          var listAccountIdByUser = costAccounts.AccountsList.Select(accountserver => accountserver.AccountID);

          // Removes permission rows whose UserID matches no AccountsList entry's AccountID.
          // Example: rows for users 15 and 20 when the server lists only 15 removes user 20's
          // rows.
          foreach (var userId in listOfUserPermissionAccounts.Select(permissionAccounts => permissionAccounts.UserID).Where(userId => !listAccountIdByUser.Contains(userId)))
          {
            new RepositorioAdoUsersPermissionAccounts().RemoveByUserId(userId);
          }

          // Removes permission rows whose AccountID is not among CostAccountsList. The checks run
          // against the snapshot loaded above, which still holds the rows just deleted.
          foreach (var accountId in permissionAccountsUserIds)
          {
            if (!costAccountIDs.Contains(accountId))
            {
              new RepositorioAdoUsersPermissionAccounts().RemoveByAccountId(accountId);
            }
          }

          // For this user and domain, drops any row whose account is not in the entry's
          // CostAccountIDList.
          foreach (var userAccount in new RepositorioAdoUsersPermissionAccounts().RetrieveByUserIdAndDomaindId(accountsList.AccountID, accountsList.DomainID))
          {
            if (!accountsList.CostAccountIDList.Contains(userAccount.AccountID))
            {
              new RepositorioAdoUsersPermissionAccounts().RemoveByUsersPermissionAccountsId(userAccount.UsersPermissionAccountsID);
            }
          }

          foreach (var accountId in accountsList.CostAccountIDList)
          {
            useranPermissionAccount.AccountID = accountId;
            useranPermissionAccount.DomainID = accountsList.DomainID;
            useranPermissionAccount.UserID = accountsList.AccountID;
            // If the snapshot holds more than one row for this user, domain and account,
            // RemoveByAccountId is called and the rows are dropped from the snapshot. The Find
            // below then returns null and one fresh row is inserted. Example: two rows for 15/2/4
            // end up as one.
            if (listOfUserPermissionAccounts.FindAll(account => account.UserID == accountsList.AccountID && account.DomainID == accountsList.DomainID && account.AccountID == accountId).Count > 1)
            {
              new RepositorioAdoUsersPermissionAccounts().RemoveByAccountId(useranPermissionAccount.AccountID);
              listOfUserPermissionAccounts.RemoveAll(account => account.UserID == accountsList.AccountID && account.DomainID == accountsList.DomainID && account.AccountID == accountId);
            }

            var localuseranPermissionAccount = listOfUserPermissionAccounts.Find(account => account.UserID == accountsList.AccountID && account.DomainID == accountsList.DomainID && account.AccountID == accountId);

            // When the row is missing it is inserted; otherwise the existing
            // UsersPermissionAccountsID is copied onto the instance so Update targets that row.
            if (localuseranPermissionAccount == null)
            {
              new RepositorioAdoUsersPermissionAccounts().Insert(useranPermissionAccount);
              listOfUserPermissionAccounts.Remove(localuseranPermissionAccount);
            }
            else
            {
              useranPermissionAccount.UsersPermissionAccountsID = localuseranPermissionAccount.UsersPermissionAccountsID;
              new RepositorioAdoUsersPermissionAccounts().Update(useranPermissionAccount);
            }
          }
        }
      }
    }

    /// <summary>
    /// Removes account -1, then every local account whose id the server did not send. Any exception
    /// ends the pass silently, so that account and any later ones stay until the next sync.
    /// </summary>
    private static void RemoveAccounts(List<Account> costAccountsList)
    {
      var localAccountsIds = new RepositorioAdoAccount()
        .RetrieveAll()
        .Select(account => account.AccountID);

      var serverAccountsIds = costAccountsList
        .Select(account => account.AccountID);

      try
      {
        new RepositorioAdoAccount().RemoveById(-1);

        foreach (var localAccountId in localAccountsIds)
        {
          if (!serverAccountsIds.Contains(localAccountId))
          {
            new RepositorioAdoAccount().RemoveById(localAccountId);
          }
        }
      }
      catch
      { // Local caso não seja permitido, ignorar
      }
    }

    /// <summary>
    /// Only LocalInventoryEnabled and InventoryTimeUpdate are copied into host parameters. They are
    /// copied when the server is Local, when the status API is not working, or when it reports a
    /// version below 5. The checks short-circuit, so GetVersion runs only after IsWorking returns
    /// true. Failures are logged at debug level and swallowed, so the sync continues.
    /// </summary>
    private static void SavePolicyParameterInHostDB(JalvaTec.tormeTro.Host.Cache.Business.PolicyParameter policyParameter)
    {
      try
      {
        if (policyParameter.PolicyParameterName == "LocalInventoryEnabled" || policyParameter.PolicyParameterName == "InventoryTimeUpdate" )
        {
          if (JalvaTec.tormeTro.Host.Business.Settings.ServerType == ServerSettings.ServerType.Local  || !_statusApi.IsWorking() || _statusApi.GetVersion() < 5)
          {
            SaveUsbMonitorParameters(policyParameter);
          }
        }
      }
      catch (Exception exception)
      {
        Logger.Debug("Falha SavePolicyParameterInHostDB:" + exception.ToString());
      }
    }

    /// <summary>
    /// LocalInventoryEnabled becomes UsbEnableCounter: "True" when the value is exactly "1", and
    /// "False" for anything else. InventoryTimeUpdate is copied unchanged into UsbSendTimeInterval.
    /// </summary>
    private static void SaveUsbMonitorParameters(JalvaTec.tormeTro.Host.Cache.Business.PolicyParameter policyParameter)
    {
      if (policyParameter.PolicyParameterName == "LocalInventoryEnabled")
      {
        Parameters.Set("UsbEnableCounter", policyParameter.PolicyParameterValue == "1" ? "True" : "False");
      }

      if (policyParameter.PolicyParameterName == "InventoryTimeUpdate")
      {
        Parameters.Set("UsbSendTimeInterval", policyParameter.PolicyParameterValue);
      }
    }


    /// <summary>
    /// Builds the address from a scheme chosen by the HTTPS flag plus a host. Cloud and Hybrid each
    /// pick either the datacenter host or their own configured address. Any other server type
    /// returns an empty string. It runs once, from the static initializer.
    /// </summary>
    private static string GetMPSServerAddress()
    {
      var address = string.Empty;

      switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
      {
        case ServerSettings.ServerType.Cloud:
          address = ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";

          if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
          {
            address += ServerSettings.URlsDatacenterJalvaTec.HostCloud_JalvaTec_Server;
          }
          else
          {
            address += ServerSettings.CloudTormetro.OtherAddressCloud;
          }

          break;

        case ServerSettings.ServerType.Hybrid:
          address = ServerSettings.HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://";

          if (ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
          {
            address += ServerSettings.URlsDatacenterJalvaTec.HostCloud_JalvaTec_Server;
          }
          else
          {
            address += ServerSettings.HybridTormetro.OtherAddressMPS;
          }

          break;
      }

      return address;
    }
  }
}
