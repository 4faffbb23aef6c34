/*
 * Shows a read-only grid of the policies handed in by the caller, one row per policy with its
 * name, a job type label, a behavior label and an enabled or disabled status. The constructor
 * builds the designer controls, keeps the list and fills the rows. The Load handler then swaps the
 * designer's fixed texts for localized resource strings. GetJobType and GetBehavior turn numeric
 * IDs into display text through the private constants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Administration.Properties;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public partial class PoliciesView : Form
    {
        /// <summary>
        /// Rows are built from this list only once, in the constructor, so later changes to the
        /// list do not show in the grid.
        /// </summary>
        readonly List<Policy> _policyList;
        
        private const int POLICY_BEHAVIOR_TYPE_ALLOW = 1;
        private const int POLICY_BEHAVIOR_TYPE_ALLOW_ONLY = 2;
        private const int POLICY_BEHAVIOR_TYPE_NOTIFY = 3;
        private const int POLICY_BEHAVIOR_TYPE_ALERT = 4;
        private const int POLICY_BEHAVIOR_TYPE_DENY = 5;

        private const int POLICY_JOB_TYPE_ALL = -1;
        
        private const int POLICY_JOB_TYPE_PRINT = 1;
        private const int POLICY_JOB_TYPE_COPY = 2;
        private const int POLICY_JOB_TYPE_RECEIVED_FAX = 3;
        private const int POLICY_JOB_TYPE_SCAN = 4;
        private const int POLICY_JOB_TYPE_SENT_FAX = 5;
        
        public PoliciesView(List<Policy> policyList)
        {
            // Must run before LoadPolicyListView, because that method adds rows to dgvPolicyList,
            // which is created here.
            InitializeComponent();
            _policyList = policyList;
            // Rows are filled here, before the Load handler runs LoadResources, so the
            // culture is initialized first for the row texts.
            GlobalizationSettings.InitializeCulture();
            LoadPolicyListView();
        }

        /// <summary>
        /// Load runs after the constructor, so the designer's title, description, headers and
        /// button text are replaced here, after the rows already exist.
        /// </summary>
        private void PoliciesView_Load(object sender, EventArgs e)
        {
            GlobalizationSettings.InitializeCulture();
            LoadResources();
        }

        private void LoadResources()
        {
            // The chained assignment gives the window caption and the title label the same string.
            this.Text = lblTitle.Text = ResourceHelper.GetString("PolicyViewTitle");
            lblDescription.Text = ResourceHelper.GetString("PolicyViewDescription");

            //grid
            dgvPolicyList.Columns["policyName"].HeaderText = ResourceHelper.GetString("PolicyName");
            // The lookup keys must match the column Name values set in the designer, or the
            // indexer finds no column.
            dgvPolicyList.Columns["policyJobType"].HeaderText = ResourceHelper.GetString("JobType");
            dgvPolicyList.Columns["policyBehavior"].HeaderText = ResourceHelper.GetString("QuotaBehavior");
            dgvPolicyList.Columns["policyStatus"].HeaderText = ResourceHelper.GetString("Status");

            btnCLose.Text = ResourceHelper.GetString("Close");
        }

        private void LoadPolicyListView()
        {
            foreach (var policy in _policyList)
            {
				var jobType = GetJobType(policy.JobTypeID);
				// Only the first behavior parameter is shown, so each policy needs at least one
				// entry in PolicyBehaviorParameter.
				var behaviorType = GetBehavior(policy.PolicyBehaviorParameter[0].PolicyBehaviorID);
                var status = policy.Enabled
                                 ? ResourceHelper.GetString("enabled")
                                 : ResourceHelper.GetString("disabled");

            	// Values are given in column order: name, job type, behavior, status.
            	dgvPolicyList.Rows.Add(policy.PolicyName, jobType, behaviorType, status);
            } 
        }

        /// <summary>
        /// Example: IDs 1 and 2 both show "Allow"; an ID outside 1 to 5, such as 0, falls to the
        /// default and shows "Deny".
        /// </summary>
        private string GetBehavior(int policyType)
        {
            switch (policyType)
            {
                case POLICY_BEHAVIOR_TYPE_ALLOW_ONLY:
                case POLICY_BEHAVIOR_TYPE_ALLOW:
                    return ResourceHelper.GetString("Allow");
                case POLICY_BEHAVIOR_TYPE_NOTIFY:
                    return ResourceHelper.GetString("Notify");
                case POLICY_BEHAVIOR_TYPE_ALERT:
                    return ResourceHelper.GetString("Alert");
                case POLICY_BEHAVIOR_TYPE_DENY:
					return ResourceHelper.GetString("Deny");
				default:
                    return ResourceHelper.GetString("Deny");
            }
        }

        /// <summary>
        /// -1 means all job types; an unknown ID such as 6 shows the same "SentFax" text as ID 5.
        /// </summary>
        private string GetJobType(int jobTypeID)
        {
            switch (jobTypeID)
            {
				case POLICY_JOB_TYPE_ALL:
					return ResourceHelper.GetString("AllJobs");
                case POLICY_JOB_TYPE_PRINT:
                    return ResourceHelper.GetString("PrintJobs");
                case POLICY_JOB_TYPE_COPY:
                    return ResourceHelper.GetString("CopyJobs");
                case POLICY_JOB_TYPE_RECEIVED_FAX:
                    return ResourceHelper.GetString("ReceivedFax");
				case POLICY_JOB_TYPE_SCAN:
					return ResourceHelper.GetString("ScanJobs");
				case POLICY_JOB_TYPE_SENT_FAX:
					return ResourceHelper.GetString("SentFax");
                default:
                    return ResourceHelper.GetString("SentFax");
            }
        }

        private void btnCLose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
