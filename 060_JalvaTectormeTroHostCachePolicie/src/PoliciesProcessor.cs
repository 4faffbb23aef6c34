/*
 * Turns a batch of jobs into per-job authorization results, based on a printer's costs and a
 * policy list. Process prices each job with JobCostCalculator, works out the saving from mono,
 * duplex or duplex-mono printing, runs JobValidator for policy findings, and records policy
 * actions on each JobAuthorization. Besides returning the list, the instance keeps state across
 * all jobs and calls: any warning or denial sets PolicyWarning, PolicyDeny and
 * JobAuthorizationStatus, and Process never clears them. When the instance is built from a serial
 * number, Process fetches the device from the cache repository and stores it in the same field the
 * other constructor fills.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class PoliciesProcessor
    {
        /// <summary>
        /// Set by the first constructor, or by the repository lookup in Process when the instance
        /// was built from a serial number. Once set, it also changes how later jobs are priced.
        /// </summary>
        private PrinterDevice _objPrinterDevice;
        private string _deviceSerialNumber;
        /// <summary>
        /// Starts as "success" and becomes "policyIssues" on the first job with an alert or a
        /// non-allow outcome; Process never resets it to "success".
        /// </summary>
        private string _jobAuthorizationStatus;
        private bool _policyDeny;
        private bool _policyWarning;

        public bool PolicyWarning
        {
            get
            {
                return _policyWarning;
            }
            set
            {
                this._policyWarning = value;
            }
        }

        /// <summary>
        /// Becomes true once any job processed by this instance gets a Deny behavior. It is
        /// read-only, so it stays true for later calls to Process.
        /// </summary>
        public bool PolicyDeny
        {
            get { return _policyDeny; }
        }

        public string JobAuthorizationStatus
        {
            get { return _jobAuthorizationStatus; }
        }


        public PoliciesProcessor(PrinterDevice objPrinterDevice)
        {
            _objPrinterDevice = objPrinterDevice;
            _policyDeny = false;
            _jobAuthorizationStatus = "success";
        }

        public PoliciesProcessor(string deviceSerialNumber)
        {
            _deviceSerialNumber = deviceSerialNumber;
            _policyDeny = false;
            _jobAuthorizationStatus = "success";
        }


        /// <summary>
        /// Returns one JobAuthorization per input job, in input order. Only print jobs get an
        /// application id from the document title; the job type is compared with "print" after
        /// lower-casing.
        /// </summary>
        public List<JobAuthorization> Process(IEnumerable<Job> jobs, List<PoliciesManager.PolicyData> policyList, AccessUserCredential objAccessUserCredential)
        {
            var jobsResult = new List<JobAuthorization>();
            var appManager = new AppManager();
            var jobCostCalculator = new JobCostCalculator();
            var messageProcessor = new MessageProcessor();

            foreach (var job in jobs)
            {
                var jobResult = new JobAuthorization
                {
                    jobId = job.jobId
                };

                if (job.jobType.ToLower().Equals("print"))
                {
                    job.appId = appManager.GetApplicationId(job.docTitle);
                }

                if (_objPrinterDevice != null)
                {
                    jobResult.jobCost = jobCostCalculator.Calculate(job, _objPrinterDevice);
                }
                else
                {
                    jobResult.jobCost = jobCostCalculator.Calculate(job, _deviceSerialNumber);
                }

                // Stored on the job before the discount helpers run, because each helper returns
                // job.jobCost minus the cost of a rebuilt job.
                job.jobCost = jobResult.jobCost;

                // With ForceColor 2, the mono and duplex-mono savings are reported as 0 and only
                // the duplex saving is computed.
                if (_objPrinterDevice != null && _objPrinterDevice.ForceColor == 2)
                {
                    jobResult.monoDiscount = 0;
                    jobResult.duplexDiscount = CalculateDuplexDiscount(job, _objPrinterDevice);
                    jobResult.duplexMonoDiscount = 0;
                }
                else
                {
                    // Fetches the device again for every such job and overwrites the field; the
                    // result is used for these discounts and for pricing later jobs.
                    if (!string.IsNullOrEmpty(_deviceSerialNumber))
                    {
                        _objPrinterDevice =
                            CacheRepositoryIoC.GetInstance()
                                .Get<IRepositorioPrinterDevice>()
                                .RetrieveBySerialNumber(_deviceSerialNumber);
                    }
                    jobResult.monoDiscount = CalculateMonoDiscount(job, _objPrinterDevice);
                    jobResult.duplexDiscount = CalculateDuplexDiscount(job, _objPrinterDevice);
                    jobResult.duplexMonoDiscount = CalculateDuplexMonoDiscount(job, _objPrinterDevice);
                }
                var jobValidator = new JobValidator(job, policyList, objAccessUserCredential);
                jobValidator.Validate();
                var featuresResult = jobValidator.GetFeaturesResult();

                if (!string.IsNullOrEmpty(featuresResult.policyMessage))
                    jobResult.policyMessage = messageProcessor.ProcessMessage(featuresResult.policyMessage, objAccessUserCredential, job);

                jobResult.policyDeniedId = featuresResult.policyId;

                jobResult.policyAllowance = featuresResult.FeatureBehavior;

                // ConvertToMono 2 on a job with color pages raises an alert, sets the warning
                // state and records the action. Other values still record the action when there
                // are color pages, but leave the status alone. A "denied" allowance is never
                // downgraded to the alert.
                if (!job.ignoreConvertMono)
                {

                    if (jobValidator.ConvertToMono == 2 && job.colorPages!=0)
                    {
                        var featureBehavior = new JobValidator.FeatureResult
                        {
                            behavior = JobValidator.PolicyBehavior.Alert
                        };
                        if (!jobResult.policyAllowance.Equals("denied"))
                        {
                            jobResult.policyAllowance = featureBehavior.FeatureBehavior;
                        }
                        _jobAuthorizationStatus = "policyIssues";
                        _policyWarning = true;
                        jobResult.AddPolicyAction("convertToMono", jobValidator.ConvertToMono, jobValidator.ConvertToMonoNotify);
                    }
                    else if (job.colorPages != 0)
                    {
                        jobResult.AddPolicyAction("convertToMono", jobValidator.ConvertToMono, jobValidator.ConvertToMonoNotify);
                    }
                }

                if (!job.ignoreConvertDuplex)
                {
                    // Mirrors the mono rule and applies only to simplex jobs of at least two
                    // pages: 1 color plus 1 mono page qualifies, a single page does not. With
                    // value 2 and fewer than two pages, no duplex action is added.
                    if (jobValidator.ConvertToDuplex == 2 && job.duplex == false)
                    {
                        if ((job.colorPages + job.monoPages) >= 2)
                        {
                            var featureBehavior = new JobValidator.FeatureResult
                            {
                                behavior = JobValidator.PolicyBehavior.Alert
                            };
                            if (!jobResult.policyAllowance.Equals("denied"))
                            {
                                jobResult.policyAllowance = featureBehavior.FeatureBehavior;
                            }
                            _jobAuthorizationStatus = "policyIssues";
                            _policyWarning = true;
                            jobResult.AddPolicyAction("convertToDuplex", jobValidator.ConvertToDuplex, jobValidator.ConvertToDuplexNotify);
                        }
                    }
                    else if (!job.duplex && (job.colorPages + job.monoPages) >= 2)
                    {
                        jobResult.AddPolicyAction("convertToDuplex", jobValidator.ConvertToDuplex, jobValidator.ConvertToDuplexNotify);
                    }
                }

                // Any validator outcome other than Allow marks a warning and "policyIssues"; only
                // Deny also sets PolicyDeny.
                if (featuresResult.behavior != JobValidator.PolicyBehavior.Allow)
                {
                    _policyWarning = true;
                    _jobAuthorizationStatus = "policyIssues";
                }

                if (featuresResult.behavior == JobValidator.PolicyBehavior.Deny)
                {
                    _policyDeny = true;
                }

                // Secure-tag and audit actions are recorded for every job, whatever their status
                // values are.
                jobResult.AddPolicyAction("applySecureTag", jobValidator.StampLogonStatus, jobValidator.StampLogon);
                jobResult.AddPolicyAction("auditJob", jobValidator.AuditJobContentStatus, jobValidator.AuditJobContent);
                jobsResult.Add(jobResult);
            }


            return jobsResult;
        }

        /// <summary>
        /// Saving from printing both mono and duplex. Returns 0 when the job is already duplex, has
        /// one page in total, or has no color pages. Otherwise it reprices all pages as mono duplex
        /// with the same paper size and copies: if the job cost 10 and that version costs 4, the
        /// result is 6.
        /// </summary>
        private decimal CalculateDuplexMonoDiscount(Job objJob, PrinterDevice objPrinterDevice)
        {
            if (objJob.duplex ||
                (objJob.colorPages + objJob.monoPages) == 1 ||
                objJob.colorPages == 0)
            {
                return 0;
            }

            var jobCostCalculator = new JobCostCalculator();
            var duplexJob = new Job
            {
                monoPages = objJob.monoPages + objJob.colorPages,
                paperSize = objJob.paperSize,
                copies = objJob.copies,
                duplex = true
            };

            var cost = jobCostCalculator.Calculate(duplexJob, objPrinterDevice);

            return objJob.jobCost - cost;
        }

        /// <summary>
        /// Saving from duplex alone: keeps the color/mono split and lastPageColor, sets duplex, and
        /// subtracts that cost from job.jobCost. Returns 0 for duplex or one-page jobs.
        /// </summary>
        private decimal CalculateDuplexDiscount(Job objJob, PrinterDevice objPrinterDevice)
        {
            if (objJob.duplex ||
                (objJob.colorPages + objJob.monoPages) == 1)
            {
                return 0;
            }

            var jobCostCalculator = new JobCostCalculator();
            var duplexJob = new Job
            {
                colorPages = objJob.colorPages,
                monoPages = objJob.monoPages,
                paperSize = objJob.paperSize,
                lastPageColor = objJob.lastPageColor,
                copies = objJob.copies,
                duplex = true
            };

            var cost = jobCostCalculator.Calculate(duplexJob, objPrinterDevice);

            return objJob.jobCost - cost;
        }

        /// <summary>
        /// Saving from mono alone: returns 0 without color pages. Otherwise color pages are added
        /// to the mono count and priced with the job's own duplex setting, so 3 color plus 2 mono
        /// becomes 5 mono pages.
        /// </summary>
        private decimal CalculateMonoDiscount(Job objJob, PrinterDevice objPrinterDevice)
        {
            if (objJob.colorPages == 0)
            {
                return 0;
            }

            var jobCostCalculator = new JobCostCalculator();
            var duplexJob = new Job
            {
                monoPages = objJob.monoPages + objJob.colorPages,
                paperSize = objJob.paperSize,
                copies = objJob.copies,
                duplex = objJob.duplex
            };

            var cost = jobCostCalculator.Calculate(duplexJob, objPrinterDevice);

            return objJob.jobCost - cost;
        }
    }
}
