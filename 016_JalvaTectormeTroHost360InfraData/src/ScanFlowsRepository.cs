/*
 * Stores, loads and deletes ScanFlow entities through Entity Framework, taking the Host360Context
 * from an ambient locator on every access. Add, Update and DeleteRange only stage changes in that
 * context, since no method here calls SaveChanges, so the caller's scope must commit them.
 * DeleteAll is the exception: its SQL runs against the database at once. The list retrievals
 * eager-load steps and FTP and SharePoint settings, then read the whole XML tag table in a second
 * query and attach tags to each flow by matching PrimaryKeyDC.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class ScanFlowsRepository : IScanFlowsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// Each access asks the locator again, so every operation works on whichever Host360Context
        /// it supplies at that moment rather than on a context held by this repository.
        /// </summary>
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public ScanFlowsRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        /// <summary>
        /// The flow is added first, then each XML tag gets its ScanFlow back-reference so its row
        /// is linked to the new flow when saved. The tags are added to their own set as well.
        /// </summary>
        public void Add(ScanFlow scanFlowToAdd)
        {
            DBContext.ScanFlows.Add(scanFlowToAdd);

            foreach (ScanFlowXMLTag xmlTag in scanFlowToAdd.Destination.IntegrationBehavior.XMLTags)
                xmlTag.ScanFlow = scanFlowToAdd;

            DBContext.ScanFlowXMLTags.AddRange(scanFlowToAdd.Destination.IntegrationBehavior.XMLTags);
        }

        /// <summary>
        /// A null list leaves that child collection untouched. A non-null list, even an empty one,
        /// replaces it: all stored rows for the flow are removed and the given ones added. For
        /// example, passing an empty tag list clears every XML tag of the flow.
        /// </summary>
        public void Update(ScanFlow scanFlowToUpdate, List<ScanFlowStep> scanFlowStepsToUpdate = null, List<ScanFlowXMLTag> scanFlowXMLTagsToUpdate = null)
        {
            #region Delete Entries on DB

            //if we are going to updated the scanflowXMLTags, remove all ScanFlowID tags from the database so they can be replaced by new ones
            if (scanFlowXMLTagsToUpdate != null)
            {
                // The query is deferred. RemoveRange enumerates it, loading the matching rows into
                // the context and marking them Deleted.
                var scanFlowXMLTagsToDelete = DBContext.ScanFlowXMLTags.Where(xmlTag => xmlTag.ScanFlowID == scanFlowToUpdate.ScanFlowID);
                DBContext.ScanFlowXMLTags.RemoveRange(scanFlowXMLTagsToDelete);
            }

            //if we are going to updated the ScanFlowSteps, remove all ScanFlowID steps from the database so they can be replaced by new ones
            if (scanFlowStepsToUpdate != null)
            {
                var ScanFlowStepsToDelete = DBContext.ScanFlowSteps.Where(step => step.ScanFlowID == scanFlowToUpdate.ScanFlowID);
                DBContext.ScanFlowSteps.RemoveRange(ScanFlowStepsToDelete);
            }

            #endregion
            // Marking the flow Modified makes every scalar property of it be written on save, not
            // only the changed ones.
            DBContext.Entry(scanFlowToUpdate).State = EntityState.Modified;

            //add the new ones
            if (scanFlowXMLTagsToUpdate != null)
            {
                // Setting the navigation property links each new row to this flow, whatever
                // ScanFlowID it carried before.
                foreach (ScanFlowXMLTag xmlTag in scanFlowXMLTagsToUpdate)
                    xmlTag.ScanFlow = scanFlowToUpdate;

                DBContext.ScanFlowXMLTags.AddRange(scanFlowXMLTagsToUpdate);
            }

            //add the new ones
            if (scanFlowStepsToUpdate != null)
            {
                foreach (ScanFlowStep scanFlowStepToUpdate in scanFlowStepsToUpdate)
                    scanFlowStepToUpdate.ScanFlow = scanFlowToUpdate;

                DBContext.ScanFlowSteps.AddRange(scanFlowStepsToUpdate);
            }
        }

        public List<ScanFlow> RetrieveAll()
        {
            List<ScanFlow> scanFlows = DBContext
                .ScanFlows
                .Include(sf => sf.ScanFlowFtpSettings)
                .Include(sf => sf.ScanFlowSharePointSettings)
                .Include(sf => sf.Steps)
                .ToList();

            // Loads every tag in the table with its owning flow, not only tags of the flows
            // selected above.
            List<ScanFlowXMLTag> allXMLTags = DBContext.ScanFlowXMLTags.Include(x => x.ScanFlow).ToList();
            foreach (ScanFlow scanFlow in scanFlows)
            {
                // XML tags are not loaded by the Include calls above, so they are fetched in one
                // query and attached per flow; matching is by PrimaryKeyDC, not ScanFlowID.
                // AddRange appends, so tags already on a flow entity reused by the context are
                // skipped.
                scanFlow.Destination.IntegrationBehavior.XMLTags.AddRange(allXMLTags.FindAll(x => x.ScanFlow.PrimaryKeyDC == scanFlow.PrimaryKeyDC && !scanFlow.Destination.IntegrationBehavior.XMLTags.Contains(x)));
            }
            return scanFlows;
        }

        /// <summary>
        /// Selects by the destination's integration type. XML tags are then attached the same way
        /// as in RetrieveAll.
        /// </summary>
        public List<ScanFlow> RetrieveAllByIntegrationDestinationType(IntegrationDestinationType destinationType)
        {
            List<ScanFlow> scanFlows = DBContext.ScanFlows
                .Include(sf => sf.Steps)
                .Include(sf => sf.ScanFlowFtpSettings)
                .Include(sf => sf.ScanFlowSharePointSettings)
                .Where(sf => sf.Destination.IntegrationBehavior.IntegrationDestinationType == destinationType)
                .ToList();

            List<ScanFlowXMLTag> allXMLTags = DBContext.ScanFlowXMLTags.Include(x => x.ScanFlow).ToList();
            foreach (ScanFlow scanFlow in scanFlows)
            {
                scanFlow.Destination.IntegrationBehavior.XMLTags.AddRange(allXMLTags.FindAll(x => x.ScanFlow.PrimaryKeyDC == scanFlow.PrimaryKeyDC && !scanFlow.Destination.IntegrationBehavior.XMLTags.Contains(x)));
            }

            return scanFlows;
        }

        /// <summary>
        /// Only the non-null check runs in SQL. The list is materialized and the ID match is done
        /// in memory, where the int cast relies on that check. Steps are not loaded here and no XML
        /// tags are attached. An empty ID list gives an empty result.
        /// </summary>
        public List<ScanFlow> RetrieveByFtpSettingsIds(List<int> scanFlowFtpSettingsIdList)
        {
            return DBContext
                .ScanFlows
                .Include(sf => sf.ScanFlowFtpSettings)
                .Where(sf => sf.ScanFlowFtpSettingsID != null)
                .ToList()
                .Where(sf => scanFlowFtpSettingsIdList.Contains((int)sf.ScanFlowFtpSettingsID))
                .ToList();
        }

        /// <summary>
        /// Same two-stage filter as RetrieveByFtpSettingsIds, keyed on the SharePoint settings ID.
        /// Steps and XML tags are not loaded.
        /// </summary>
        public List<ScanFlow> RetrieveBySharePointSettingsIds(List<int> scanFlowSharePointSettingsIdList)
        {
            return DBContext
                .ScanFlows
                .Include(sf => sf.ScanFlowSharePointSettings)
                .Where(sf => sf.ScanFlowSharePointSettingsID != null)
                .ToList()
                .Where(sf => scanFlowSharePointSettingsIdList.Contains((int)sf.ScanFlowSharePointSettingsID))
                .ToList();
        }

        public void DeleteRange(List<ScanFlow> scanFlowsToDelete)
        {
            foreach (var currScanFlow in scanFlowsToDelete)
            {
                // Remove needs a tracked entity, so flows loaded by another context or built by
                // hand are attached first.
                if (DBContext.Entry(currScanFlow).State == System.Data.Entity.EntityState.Detached)
                {
                    DBContext.ScanFlows.Attach(currScanFlow);
                }
                DBContext.ScanFlows.Remove(currScanFlow);
            }
        }

        public void DeleteAll()
        {
            // Runs at once in the database and bypasses the change tracker. Flow entities already
            // tracked by the context stay tracked.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlows");
        }

        /// <summary>
        /// IDs with no stored flow are skipped, and a repeated ID yields the flow once, since the
        /// match runs in SQL.
        /// </summary>
        public List<ScanFlow> RetrieveManyByIDs(List<int> scanFlowIDs)
        {
            List<ScanFlow> scanFlows = DBContext.ScanFlows
                .Include(sf => sf.Steps)
                .Include(sf => sf.ScanFlowFtpSettings)
                .Include(sf => sf.ScanFlowSharePointSettings)
                .Where(sf => scanFlowIDs.Contains(sf.ScanFlowID))
                .ToList();

            List<ScanFlowXMLTag> allXMLTags = DBContext.ScanFlowXMLTags.Include(x => x.ScanFlow).ToList();
            foreach (ScanFlow scanFlow in scanFlows)
            {
                scanFlow.Destination.IntegrationBehavior.XMLTags.AddRange(allXMLTags.FindAll(x => x.ScanFlow.PrimaryKeyDC == scanFlow.PrimaryKeyDC && !scanFlow.Destination.IntegrationBehavior.XMLTags.Contains(x)));
            }

            return scanFlows;
        }

        /// <summary>
        /// Returns only flows flagged ApplicableToAll, sorted by Name, with XML tags attached as in
        /// RetrieveAll.
        /// </summary>
        public List<ScanFlow> RetrieveApplicableToAll()
        {
            List<ScanFlow> scanFlows = DBContext.ScanFlows
                .Include(sf => sf.Steps)
                .Include(sf => sf.ScanFlowFtpSettings)
                .Include(sf => sf.ScanFlowSharePointSettings)
                .Where(sf => sf.ApplicableToAll == true)
                .OrderBy(sf => sf.Name).ToList();

            List<ScanFlowXMLTag> allXMLTags = DBContext.ScanFlowXMLTags.Include(x => x.ScanFlow).ToList();
            foreach (ScanFlow scanFlow in scanFlows)
            {
                scanFlow.Destination.IntegrationBehavior.XMLTags.AddRange(allXMLTags.FindAll(x => x.ScanFlow.PrimaryKeyDC == scanFlow.PrimaryKeyDC && !scanFlow.Destination.IntegrationBehavior.XMLTags.Contains(x)));
            }
            return scanFlows;
        }

        /// <summary>
        /// Returns null when no flow has that ID. Unlike the list retrievals, this one does not
        /// attach XML tags.
        /// </summary>
        public ScanFlow RetrieveByID(int scanFlowID)
        {
            return DBContext
                .ScanFlows
                .Include(sf => sf.Steps)
                .Include(sf => sf.ScanFlowFtpSettings)
                .Include(sf => sf.ScanFlowSharePointSettings)
                .Where(sf => sf.ScanFlowID == scanFlowID)
                .FirstOrDefault();
        }
    }
}
