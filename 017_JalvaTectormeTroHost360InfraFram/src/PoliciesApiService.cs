/*
 * Converts policy and policy-member data fetched through PoliciesApi into the host's domain
 * objects. GetPolicies maps each changed policy through GetPolicy, which picks a Policy subclass
 * from the behaviors and then fills the common fields, the job type, a linked chain of filter
 * rules and the billing targets. GetPolicyMembers drops the members marked with the all-users user
 * ID, records removed ones by ID only, and maps the rest according to which target IDs are
 * nonzero. An unrecognized enum value, a malformed behavior value or an empty required collection
 * throws, and nothing catches it here, so one bad item aborts the whole call. The only state is
 * the wrapped API and the logger, both set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro360.Common.Sync.Domain.PoliciesModule.Models;
using PolicyBehaviorType = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyBehaviorType;
using PolicyConversionBehaviorActionType = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyConversionBehaviorActionType;
using PolicyFilterComparisonOperatorType = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyFilterComparisonOperatorType;
using PolicyFilterCombinationOperatorType = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyFilterCombinationOperatorType;
using PolicyFilterType = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyFilterType;
using PolicyJobType = JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyJobType;
using PolicyJobTypeModel = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyJobType;
using PolicyPurposeTypes = tormeTro360.Common.Sync.Domain.PoliciesModule.Models.PolicyPurposeTypes;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
	public class PoliciesApiService : IPoliciesApiService
	{
		/// <summary>
		/// GetPolicyMembers discards policy members whose UserID equals this value before any
		/// mapping. They therefore never reach the report, either as changed items or as removed
		/// IDs.
		/// </summary>
		private const int POLICYMEMBER_USERID_APPLICABLE_TO_ALL_USERS = -2;
		private readonly PoliciesApi _policiesApi;
		private readonly Logger _logger;

		public PoliciesApiService(PoliciesApi policiesApi)
		{
			_policiesApi = policiesApi;
			_logger = Logger.GetLogger(LogType.Host360);
		}

		/// <summary>
		/// Reads only ChangedItems from the API result and maps them in the order the server sent
		/// them. If GetPolicy throws for any entry, the exception propagates and no partial list is
		/// returned.
		/// </summary>
		public List<Policy> GetPolicies(string identityToken)
		{
			_logger.Debug("Efetuando chamada de busca de políticas no portal 360.");
			var result = _policiesApi.GetPolicies(identityToken);
			
			_logger.DebugFormat("Quantidade de políticas encontradas no servidor: {0}.", result.ChangedItems.Count());
			var policies = new List<Policy>();
			foreach (var policyModel in result.ChangedItems)
			{
				var policy = GetPolicy(policyModel);
				policies.Add(policy);
			}
			return policies;
		}

		public ServerChangesReport<PolicyMember, int> GetPolicyMembers(DateTime lastSyncDate, int syncPageSize, string identityToken)
		{
			_logger.Debug("Efetuando chamada de busca de membros de política no portal 360.");
			var result = _policiesApi.GetPolicyMembers(lastSyncDate, syncPageSize, identityToken);
			
			_logger.DebugFormat("Quantidade de membros de política encontrados no servidor: {0}.", result.ChangedItems.Count());
			// Counted separately only so the log can report how many entries RemoveAll is about to
			// drop.
			var filteredPolicyMembers = result.ChangedItems.Where(pm => pm.UserID == POLICYMEMBER_USERID_APPLICABLE_TO_ALL_USERS).Count();

			_logger.Debug(string.Format("Realizando descarte de {0} PolicyMembers de políticas aplicados a todos.", filteredPolicyMembers));
			// RemoveAll changes the API result's own list in place, so the loop below never sees
			// these entries. An entry with this marker is dropped even when Removed is set, so its
			// deletion is not reported either.
			result.ChangedItems.RemoveAll(pm => pm.UserID == POLICYMEMBER_USERID_APPLICABLE_TO_ALL_USERS);

			// DateTime.ToUniversalTime leaves a Utc value unchanged and treats a Local or
			// Unspecified value as local time before converting it.
			var report = new ServerChangesReport<PolicyMember, int>
			{
				ReportDate = result.SyncDateTime.ToUniversalTime()
			};

			foreach (var policyMemberModel in result.ChangedItems)
			{
				// Removed entries contribute only their ID and skip GetPolicyMember. An entry
				// being deleted therefore cannot throw even when all of its target IDs are zero.
				if (policyMemberModel.Removed)
				{
					_logger.Info(string.Format("Adicionado policyMemberId: {0} na lista de itens removidos.", policyMemberModel.ID));
					report.RemovedItems.Add(policyMemberModel.ID);
					continue;
				}

				var policyMember = GetPolicyMember(policyMemberModel);
				report.ChangedItems.Add(policyMember);
			}
			return report;
		}

		/// <summary>
		/// Chooses the member subtype by the first nonzero ID in a fixed order: user with printer,
		/// user, printer, user group, then printer group. For example, UserID 5, PrinterID 3 and
		/// UserGroupID 7 yield a UserOnPrinterPolicyMember, and the group ID is ignored. Related
		/// entities are created holding only their PrimaryKeyDC. When every ID is zero, the method
		/// throws ArgumentException.
		/// </summary>
		private PolicyMember GetPolicyMember(IPolicyMember policyMemberModel)
		{
			_logger.Debug("Efetuando parse de membro.");
			_logger.Debug(string.Format("ID: {0}.", policyMemberModel.ID));
			_logger.Debug(string.Format("PolicyId: {0}.", policyMemberModel.PolicyID));
			_logger.Debug(string.Format("PrinterId: {0}.", policyMemberModel.PrinterID));
			_logger.Debug(string.Format("UserId: {0}.", policyMemberModel.UserID));
			_logger.Debug(string.Format("PrinterGroupId: {0}.", policyMemberModel.PrinterGroupID));
			_logger.Debug(string.Format("UserGroupId: {0}.", policyMemberModel.UserGroupID));
			_logger.Debug(string.Format("Removed: {0}.", policyMemberModel.Removed));

			PolicyMember policyMember = null;

			// Any nonzero value counts here, including negative IDs other than the all-users
			// marker, which was already filtered out.
			if (policyMemberModel.UserID != 0 && policyMemberModel.PrinterID != 0)
			{
				policyMember = new UserOnPrinterPolicyMember
				{
					Printer = new Printer {PrimaryKeyDC = policyMemberModel.PrinterID},
					User = new User {PrimaryKeyDC = policyMemberModel.UserID}
				};
			}
			else if (policyMemberModel.UserID != 0)
			{
				policyMember = new UserPolicyMember
				{
					User = new User {PrimaryKeyDC = policyMemberModel.UserID}
				};
			}
			else if (policyMemberModel.PrinterID != 0)
			{
				policyMember = new PrinterPolicyMember
				{
					Printer = new Printer {PrimaryKeyDC = policyMemberModel.PrinterID}
				};
			}
			else if (policyMemberModel.UserGroupID != 0)
			{
				policyMember = new UserGroupPolicyMember
				{
					UserGroup = new UserGroup {PrimaryKeyDC = policyMemberModel.UserGroupID}
				};
			}
			else if (policyMemberModel.PrinterGroupID != 0)
			{
				policyMember = new PrinterCostGroupPolicyMember
				{
					PrinterCostGroup = new PrinterCostGroup { PrimaryKeyDC = policyMemberModel.PrinterGroupID}
				};
			}

			// The keys are copied only after a subtype has been chosen, and the null branch is
			// reached only when every ID was zero.
			if (policyMember != null)
			{
				policyMember.PolicyPrimaryKeyDC = policyMemberModel.PolicyID;
				policyMember.PrimaryKeyDC = policyMemberModel.ID;
			}
			else
			{
				throw new ArgumentException("Unknown PolicyMemberType.");
			}

			return policyMember;
		}
		
		/// <summary>
		/// The instance must be created first because its concrete type depends on the behaviors.
		/// The common fields are then set on whichever subtype came back. Any helper that throws
		/// aborts the parse of this policy and of the whole GetPolicies call.
		/// </summary>
		private Policy GetPolicy(IPolicy policyModel)
		{
			_logger.DebugFormat("Realizando parse da política: {0}.", policyModel.Name);
			_logger.DebugFormat("PrimaryKeyDC: {0}.", policyModel.ID);
			_logger.DebugFormat("Enabled: {0}.", policyModel.Enabled);
			_logger.DebugFormat("Message: {0}.", policyModel.Message);
			_logger.DebugFormat("ApplicableToAllUsers: {0}.", policyModel.ApplicableToAllUsers);
			
			var policy = GetPolicyInstance(policyModel.Behaviors);

			policy.PrimaryKeyDC = policyModel.ID;
			policy.Enabled = policyModel.Enabled;
			policy.Name = policyModel.Name;
			policy.Message = policyModel.Message;
			policy.ApplicableToAllUsers = policyModel.ApplicableToAllUsers;
			policy.TargetJobType = GetPolicyJobType(policyModel.TargetJobType);
			policy.JobFilter = GetPolicyFilter(policyModel);
			policy.BillingTarget = GetPolicyBillingTargets(policyModel.PurposeType);

			return policy;
		}

		/// <summary>
		/// Obtém o tipo da política 360 a ser instanciado de acordo com os comportamentos da política.
		/// </summary>
		/// <param name="behaviorModels">Os comportamentos da política 360 obtidos do servidor.</param>
		private Policy GetPolicyInstance(IEnumerable<IPolicyBehavior> behaviorModels)
		{
			_logger.Debug("Efetuando parse dos comportamentos da política.");

			// The reported parameter name is "policyModel.Behaviors", which matches the caller's
			// argument rather than this method's parameter.
			if (behaviorModels == null || !behaviorModels.Any())
			{
				throw new ArgumentException("Policy behaviors cannot be null or empty.", "policyModel.Behaviors");
			}

			// Only the first behavior decides the policy family. Permission policies then use that
			// single behavior and ignore the rest. Security and conversion policies receive the
			// whole sequence and throw if any later behavior belongs to another family. For
			// example, Notify followed by Deny throws in GetSecurityPolicy, while Deny followed by
			// Notify yields a Deny permission policy.
			var behaviorModel = behaviorModels.First();
			var policyBehaviorType = behaviorModel.Type;

			switch (policyBehaviorType)
			{
				case PolicyBehaviorType.Deny:
				case PolicyBehaviorType.Retain:
				case PolicyBehaviorType.Release:
				case PolicyBehaviorType.Query:
					return GetPermissionPolicy(behaviorModel);

				case PolicyBehaviorType.Notify:
				case PolicyBehaviorType.PrintStampLogon:
					return GetSecurityPolicy(behaviorModels);

				case PolicyBehaviorType.ConvertToGrayscale:
				case PolicyBehaviorType.NotifyConvertToGrayscale:
				case PolicyBehaviorType.ConvertToTransparency:
				case PolicyBehaviorType.NotifyConvertToTransparency:
					return GetConversionPolicy(behaviorModels);

				default:
					throw new InvalidEnumArgumentException("behaviorModel.Type", policyBehaviorType.GetHashCode(), typeof (PolicyBehaviorType));
			}
		}

		/// <summary>
		/// Behaviors are applied in sequence, so if several convert behaviors appear, the last one
		/// sets Action and Type. Grayscale maps to ConversionPolicyType.Mono and transparency to
		/// ConversionPolicyType.Duplex.
		/// </summary>
		private Policy GetConversionPolicy(IEnumerable<IPolicyBehavior> behaviorModels)
		{
			_logger.Debug("Efetuando parse de política de conversão.");

			var policy = new ConversionPolicy();

			foreach (var behaviorModel in behaviorModels)
			{
				_logger.DebugFormat("Type: {0}.", behaviorModel.Type);
				_logger.DebugFormat("Value: {0}.", behaviorModel.Value);

				switch (behaviorModel.Type)
				{
					case PolicyBehaviorType.ConvertToGrayscale:
					case PolicyBehaviorType.ConvertToTransparency:
						var convertActionInt = 0;
						// The value must parse as an integer under the current culture. An empty
						// or non-numeric value throws before any field is set from this behavior.
						if (!int.TryParse(behaviorModel.Value, out convertActionInt))
						{
							throw new ArgumentException(string.Format("Conversion policy behavior value {0} is not a valid integer for behavior {1}.", behaviorModel.Value, behaviorModel.Type), "behaviorModel.Value");
						}

						// Casting any int to the enum succeeds, so GetConversionPolicyAction is
						// where an out-of-range number such as 99 is rejected.
						policy.Action = GetConversionPolicyAction((PolicyConversionBehaviorActionType) convertActionInt);
						policy.Type = behaviorModel.Type == PolicyBehaviorType.ConvertToGrayscale ? ConversionPolicyType.Mono : ConversionPolicyType.Duplex;
						break;

					case PolicyBehaviorType.NotifyConvertToTransparency:
					case PolicyBehaviorType.NotifyConvertToGrayscale:
						byte notificationOrPrintStampValueByte;
						// Only "0" through "255" parse; values such as "256" or "-1" fail here and
						// throw.
						if (!byte.TryParse(behaviorModel.Value, out notificationOrPrintStampValueByte))
						{
							throw new ArgumentException(string.Format("Conversion policy behavior value {0} is not a valid byte for behavior {1}.", behaviorModel.Value, behaviorModel.Type), "behaviorModel.Value");
						}

						// Convert.ToBoolean on a byte is true for any nonzero value, so "0" gives
						// false and "1" or "7" give true.
						policy.Notify = Convert.ToBoolean(notificationOrPrintStampValueByte);
						break;

					default:
						throw new ArgumentException("Policy has inconsistent behaviors.", "behaviorModel.Type");
				}
			}

			// Notification only survives with the Suggest action. Force and DoNotConvert force Notify
			// to false, whichever order the behaviors came in, because this check runs after the
			// loop.
			if (policy.Notify)
			{
				if (policy.Action == ConversionAction.DoNotConvert || policy.Action == ConversionAction.Force)
				{
					_logger.Debug("Modo da política de conversão não permite notificação, alterando comportamento para não notificar.");
					policy.Notify = false;
				}
			}
			
			return policy;
		}

		/// <summary>
		/// Because the caller casts a raw integer to the model enum, this switch is the only check
		/// on that number. Any value other than the three listed throws.
		/// </summary>
		private ConversionAction GetConversionPolicyAction(PolicyConversionBehaviorActionType conversionBehaviorModelAction)
		{
			switch (conversionBehaviorModelAction)
			{
				case PolicyConversionBehaviorActionType.Job:
					return ConversionAction.Suggest;
				case PolicyConversionBehaviorActionType.Print:
					return ConversionAction.Force;
				case PolicyConversionBehaviorActionType.NotPrint:
					return ConversionAction.DoNotConvert;
				default:
					throw new InvalidEnumArgumentException("conversionBehaviorModelAction", conversionBehaviorModelAction.GetHashCode(), typeof (PolicyConversionBehaviorActionType));
			}
		}

		/// <summary>
		/// Every behavior value must parse as a byte, and this is checked before the type switch. A
		/// repeated behavior type overwrites the earlier flag, so the last occurrence wins.
		/// </summary>
		private Policy GetSecurityPolicy(IEnumerable<IPolicyBehavior> behaviorModels)
		{
			_logger.Debug("Efetuando parse de política de segurança.");
			
			var policy = new SecurityPolicy();

			foreach (var behaviorModel in behaviorModels)
			{
				_logger.DebugFormat("Type: {0}.", behaviorModel.Type);
				_logger.DebugFormat("Value: {0}.", behaviorModel.Value);
				
				byte notificationOrPrintStampValueByte;
				if (!byte.TryParse(behaviorModel.Value, out notificationOrPrintStampValueByte))
				{
					throw new ArgumentException(string.Format("Security policy behavior value {0} is not a valid byte for behavior {1}.", behaviorModel.Value, behaviorModel.Type), "behaviorModel.Value");
				}
				
				switch (behaviorModel.Type)
				{
					case PolicyBehaviorType.Notify:
						policy.Notify = Convert.ToBoolean(notificationOrPrintStampValueByte);
						break;
					case PolicyBehaviorType.PrintStampLogon:
						policy.PrintStampLogon = Convert.ToBoolean(notificationOrPrintStampValueByte);
						break;
					default:
						throw new ArgumentException("Policy has inconsistent behaviors.", "behaviorModel.Type");
				}
			}

			// Notify is kept only when PrintStampLogon is on. Because this check runs after the
			// loop, behavior order does not matter; for example, Notify=1 with PrintStampLogon=0
			// ends with both flags false.
			if (!policy.PrintStampLogon && policy.Notify)
			{
				_logger.Debug("Modo da política de segurança não permite notificação, alterando comportamento para não notificar.");
				policy.Notify = false;
			}

			return policy;
		}

		/// <summary>
		/// Receives only the first behavior, and its Value is never read. The switch has no default
		/// because GetPolicyInstance routes only these four types here.
		/// </summary>
		private Policy GetPermissionPolicy(IPolicyBehavior behaviorModel)
		{
			_logger.DebugFormat("Efetuando parse de política de permissão: {0}.", behaviorModel.Type);

			var policy = new PermissionPolicy();

			switch (behaviorModel.Type)
			{
				case PolicyBehaviorType.Query:
					policy.Type = PermissionPolicyType.Alert;
					break;
				case PolicyBehaviorType.Deny:
					policy.Type = PermissionPolicyType.Deny;
					break;
				case PolicyBehaviorType.Retain:
					policy.Type = PermissionPolicyType.Notify;
					break;
				case PolicyBehaviorType.Release:
					policy.Type = PermissionPolicyType.Allow;
					break;
			}
			
			return policy;
		}

		/// <summary>
		/// When ApplicableToAllJobs is set, Filters is not read at all, even if it holds entries.
		/// Otherwise the filters are sorted by OrderIndex ascending; OrderBy is stable, so filters
		/// with equal indexes keep the server's order.
		/// </summary>
		private PolicyFilter GetPolicyFilter(IPolicy policyModel)
		{
			_logger.Debug("Efetuando parse do filtro de trabalhos.");
			_logger.DebugFormat("ApplicableToAllJobs: {0}.", policyModel.ApplicableToAllJobs);

			if (policyModel.ApplicableToAllJobs)
			{
				return new PolicyFilter
				{
					ApplyToAllJobs = true
				};
			}

			if (policyModel.Filters == null || !policyModel.Filters.Any())
			{
				throw new ArgumentException("Policy filters collection does not contain any filter.", "policyModel.Filters");
			}

			_logger.DebugFormat("Filters Count: {0}.", policyModel.Filters.Count());
			
			return new PolicyFilter
			{
				ApplyToAllJobs = false,
				Rule = GetPolicyFilterRule(policyModel.Filters.OrderBy(f => f.OrderIndex))
			};
		}

		/// <summary>
		/// Builds a singly linked rule chain recursively: each call turns the head filter into a
		/// rule and recurses on the remaining filters. For filters A, B (Or) and C (And) ordered by
		/// index, the chain is A linked to B by Or, B linked to C by And, and C with a null next
		/// rule and And. The first filter's own CombinationOperator is never read.
		/// </summary>
		private PolicyFilterRule GetPolicyFilterRule(IEnumerable<IPolicyFilter> orderedFilterModels)
		{
			_logger.Debug("Efetuando parse de regra do filtro.");

			// The result is not null here because GetPolicyFilter rejects an empty collection, and
			// the recursion runs only when more than one filter remains.
			var filterModel = orderedFilterModels.FirstOrDefault();

			_logger.DebugFormat("Type: {0}.", filterModel.Type);
			_logger.DebugFormat("ComparisonValue: {0}.", filterModel.ComparisonValue);
			_logger.DebugFormat("OrderIndex: {0}.", filterModel.OrderIndex);

			PolicyFilterRule policyFilterRule = null; 

			switch (filterModel.Type)
			{
				case PolicyFilterType.Title:
					policyFilterRule = new TitlePolicyFilterRule();
					break;
				case PolicyFilterType.PrintApplication:
					policyFilterRule = new PrintApplicationPolicyFilterRule();
					break;
				case PolicyFilterType.TotalPages:
					policyFilterRule = new TotalPagesPolicyFilterRule();
					break;
				case PolicyFilterType.Duplex:
					policyFilterRule = new DuplexPolicyFilterRule();
					break;
				case PolicyFilterType.Color:
					policyFilterRule = new ColorPolicyFilterRule();
					break;
				case PolicyFilterType.PaperSize:
					policyFilterRule = new PaperSizePolicyFilterRule();
					break;
				case PolicyFilterType.PrintQuality:
					policyFilterRule = new PrintQualityPolicyFilterRule();
					break;
				case PolicyFilterType.TimeOfDay:
					policyFilterRule = new TimeOfDayPolicyFilterRule();
					break;
				case PolicyFilterType.FileSize:
					policyFilterRule = new FileSizePolicyFilterRule();
					break;
				case PolicyFilterType.Cost:
					policyFilterRule = new CostPolicyFilterRule();
					break;
				case PolicyFilterType.DayOfWeek:
					policyFilterRule = new DayOfWeekPolicyFilterRule();
					break;
				default:
					throw new InvalidEnumArgumentException("filterModel.Type", filterModel.Type.GetHashCode(), typeof (PolicyFilterType));
			}
			
			policyFilterRule.ComparisonValue = filterModel.ComparisonValue;
			policyFilterRule.Operator = GetPolicyFilterRuleOperator(filterModel.ComparisonOperator);

			// The operator that links this rule to the next one comes from the next filter's
			// CombinationOperator. The last rule in the chain defaults to And.
			var combinationOperator = orderedFilterModels.Count() > 1? orderedFilterModels.Skip(1).First().CombinationOperator : PolicyFilterCombinationOperatorType.And;

			policyFilterRule.NextFilterRuleOperator = GetNextFilterRuleOperator(combinationOperator);
			policyFilterRule.NextFilterRule = orderedFilterModels.Count() > 1 ? GetPolicyFilterRule(orderedFilterModels.Skip(1)) : null;
			
			return policyFilterRule;
		}

		/// <summary>
		/// Maps one-to-one, including None. An undefined value throws, and the exception names the
		/// domain enum type rather than the model type.
		/// </summary>
		private PolicyFilterRuleCombinationOperator GetNextFilterRuleOperator(PolicyFilterCombinationOperatorType combinationOperatorModel)
		{
			_logger.DebugFormat("Efetuando parse do operador de combinação do filtro: {0}.", combinationOperatorModel);

			switch (combinationOperatorModel)
			{
				case PolicyFilterCombinationOperatorType.And:
					return PolicyFilterRuleCombinationOperator.And;
				case PolicyFilterCombinationOperatorType.Or:
					return PolicyFilterRuleCombinationOperator.Or;
				case PolicyFilterCombinationOperatorType.None:
					return PolicyFilterRuleCombinationOperator.None;
				default:
					throw new InvalidEnumArgumentException("combinationOperatorModel", combinationOperatorModel.GetHashCode(), typeof (PolicyFilterRuleCombinationOperator));
			}
		}

		private PolicyFilterRuleOperator GetPolicyFilterRuleOperator(PolicyFilterComparisonOperatorType comparisonOperatorModel)
		{
			_logger.DebugFormat("Efetuando parse do operador de comparação do filtro: {0}.", comparisonOperatorModel);
			
			switch (comparisonOperatorModel)
			{
				case PolicyFilterComparisonOperatorType.Equals:
					return PolicyFilterRuleOperator.Equals;
				case PolicyFilterComparisonOperatorType.Different:
					return PolicyFilterRuleOperator.Different;
				case PolicyFilterComparisonOperatorType.GreaterThan:
					return PolicyFilterRuleOperator.GreaterThan;
				case PolicyFilterComparisonOperatorType.GreaterThanOrEqual:
					return PolicyFilterRuleOperator.GreaterThanOrEqual;
				case PolicyFilterComparisonOperatorType.LessThan:
					return PolicyFilterRuleOperator.LessThan;
				case PolicyFilterComparisonOperatorType.LessThanOrEqual:
					return PolicyFilterRuleOperator.LessThanOrEqual;
				case PolicyFilterComparisonOperatorType.Contains:
					return PolicyFilterRuleOperator.Contains;
				case PolicyFilterComparisonOperatorType.Interval:
					return PolicyFilterRuleOperator.Interval;
				default:
					throw new InvalidEnumArgumentException("comparisonOperatorModel", comparisonOperatorModel.GetHashCode(), typeof (PolicyFilterComparisonOperatorType));
			}
		}

		/// <summary>
		/// Only the User and PrintAccount flags are examined, and any other bits are ignored. For
		/// example, PrintAccount alone gives Corporative. A value with neither flag set leaves
		/// purpose at its default and throws.
		/// </summary>
		private PolicyBillingTargets GetPolicyBillingTargets(PolicyPurposeTypes purposeTypeModel)
		{
			_logger.DebugFormat("Efetuando parse da finalidade: {0}.", purposeTypeModel);

			var purpose = default(PolicyBillingTargets);

			// Plain assignment is enough here because purpose is still unset. User and PrintAccount
			// combine, so a model value with both flags yields Private | Corporative.
			if (purposeTypeModel.HasFlag(PolicyPurposeTypes.User))
			{
				purpose = PolicyBillingTargets.Private;
			}

			if (purposeTypeModel.HasFlag(PolicyPurposeTypes.PrintAccount))
			{
				purpose |= PolicyBillingTargets.Corporative;
			}

			if (purpose == default(PolicyBillingTargets))
			{
				throw new InvalidEnumArgumentException("purposeTypeModel", purposeTypeModel.GetHashCode(), typeof (PolicyPurposeTypes));
			}

			return purpose;
		}

		/// <summary>
		/// Maps the model job types to the host's names: Fax becomes SentFax and SendTo becomes
		/// Scan. Any value outside these four throws.
		/// </summary>
		private PolicyJobType GetPolicyJobType(PolicyJobTypeModel jobTypeModel)
		{
			_logger.DebugFormat("Efetuando parse do tipo de trabalho: {0}.", jobTypeModel);

			switch (jobTypeModel)
			{
				case PolicyJobTypeModel.Print:
					return PolicyJobType.Print;
				case PolicyJobTypeModel.Copy:
					return PolicyJobType.Copy;
				case PolicyJobTypeModel.Fax:
					return PolicyJobType.SentFax;
				case PolicyJobTypeModel.SendTo:
					return PolicyJobType.Scan;
				default:
					throw new InvalidEnumArgumentException("jobTypeModel", jobTypeModel.GetHashCode(), typeof (PolicyJobTypeModel));
			}
		}
	}
}
