/*
 * Maps the 360 rules that switch off printer accounting into legacy PrinterDeviceBillingRule
 * objects. The pattern and the primary key are copied unchanged. The rule type is translated to
 * one of three integer codes held in private constants. The list version applies the single-item
 * mapping in input order.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.DisablePrinterAccountingRulesModule
{
    public static class DisablePrinterAccountingRuleExtensions
    {
        #region Private Const

        /// <summary>
        /// Code 0 is both the value for the combined rule and the fallback for any type that the
        /// switch does not name.
        /// </summary>
        private const int BOTH_RULE_VALUE = 0;
        private const int DRIVERPORT_RULE_VALUE = 1;
        private const int MODEL_RULE_VALUE = 2;

        #endregion

        #region Public Static Members

        public static PrinterDeviceBillingRule AsLegacyPrinterDeviceBillingRule( this DisablePrinterAccountingRule disablePrinterAccountingRule)
        {
            return new PrinterDeviceBillingRule
                {
                    BillingRule = disablePrinterAccountingRule.Pattern,
                    BillingRuleID = disablePrinterAccountingRule.PrimaryKeyDC,
                    BillingRuleTypeID = ReturnBillingRuleTypeID(disablePrinterAccountingRule.Type)
                };
        }
        public static List<PrinterDeviceBillingRule> AsLegacyPrinterDeviceBillingRules( this IEnumerable<DisablePrinterAccountingRule> disablePrinterAccountingRules)
        {
            var printerDeviceBillingRules = new List<PrinterDeviceBillingRule>();

            // An empty input yields an empty list, and a null element throws inside
            // AsLegacyPrinterDeviceBillingRule when its properties are read.
            foreach (DisablePrinterAccountingRule disablePrinterAccountingRule in disablePrinterAccountingRules)
            {
                printerDeviceBillingRules.Add(disablePrinterAccountingRule.AsLegacyPrinterDeviceBillingRule());
            }

            return printerDeviceBillingRules;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// For example, DriverOrPort gives 1 and ManufacturerOrModel gives 2. Every other enum
        /// value, including ones added later, gives 0.
        /// </summary>
        private static int ReturnBillingRuleTypeID( DisablePrinterAccountingRuleTypes type )
        {
            switch (type)
            {
                case DisablePrinterAccountingRuleTypes.DriverOrPort:
                    return DRIVERPORT_RULE_VALUE;
                case DisablePrinterAccountingRuleTypes.ManufacturerOrModel:
                    return MODEL_RULE_VALUE;
                default:
                    return BOTH_RULE_VALUE;
            }
        }

        #endregion
    }
}
