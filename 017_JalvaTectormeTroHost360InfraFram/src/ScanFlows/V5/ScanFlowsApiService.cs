/*
 * Fetches scan flow data from the 360 portal through ScanFlowsApi and converts the server's V5
 * models into the host's domain objects. Each public method makes one API call, logs what came
 * back and maps the items in the report's ChangedItems through a private converter; only the
 * member fetch also sorts items into removed IDs and changed entities and stamps a UTC report
 * date. GetScanFlow is the deepest path: it builds the flow with its scan properties and
 * destination, then attaches XML tags and steps that point back to that flow object. The enum
 * converters throw on any value they do not map, so one bad item aborts the whole public call and
 * nothing is returned. FTP and SharePoint settings reached from a flow carry only their key, while
 * their full data comes from the separate settings fetches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using ScanFlowFtpEncryptionMode = tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ScanFlowFtpEncryptionMode;
using ScanMode = tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ScanMode;


namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V5
{
	/// <summary>
	/// Holds no state besides the injected API client and logger, so every call goes to the server
	/// and nothing is cached between calls.
	/// </summary>
	public class ScanFlowsApiService : IScanFlowsApiServiceV5
	{
		/// <summary>
		/// API client received from the constructor; every public method goes through it for its
		/// single server request.
		/// </summary>
		private readonly ScanFlowsApi _scanFlowsApi;
		private readonly Logger _logger;

		public ScanFlowsApiService(ScanFlowsApi scanFlowsApi)
		{
			_scanFlowsApi = scanFlowsApi;
			// Logger of the ApiHelper category; all per-item debug output of the converters below
			// is written here.
			_logger = Logger.GetLogger(LogType.ApiHelper);
		}

		/// <summary>
		/// Converts every FTP setting in the report's ChangedItems one by one; other parts of the
		/// report are not read, and an empty report gives an empty list rather than null.
		/// </summary>
		public IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken)
		{
			_logger.Debug("Efetuando chamada de busca de ScanFlowFtpSettings no portal 360.");

			var scanFlowFtpSettingsReport = _scanFlowsApi.GetScanFlowFtpSettings(identityToken);

			var scanFlowFtpSettingsList = new List<ScanFlowFtpSettings>();

			foreach (var scanFlowFtpSettingModel in scanFlowFtpSettingsReport.ChangedItems)
			{
				var scanFlowFtpSetting = GetScanFlowFtpSettings(scanFlowFtpSettingModel);
				scanFlowFtpSettingsList.Add(scanFlowFtpSetting);
			}
			return scanFlowFtpSettingsList;
		}

		/// <summary>
		/// Fetches member changes since lastSyncDate, passing syncPageSize through to the API
		/// unchanged. Each model ends up in exactly one list: its ID goes to RemovedItems when it
		/// is flagged as removed, otherwise a converted member goes to ChangedItems.
		/// </summary>
		public ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, string identityToken)
		{
			_logger.Debug("Efetuando chamada de busca de membros de ScanFlows no portal 360.");

			var scanFlowMembersChanges = _scanFlowsApi.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);

			_logger.DebugFormat("Quantidade de membros de ScanFlows encontrados no servidor: {0}.", scanFlowMembersChanges.ChangedItems.Count);

			// ToUniversalTime leaves a Utc-kind value as it is and shifts a Local or Unspecified
			// one from local time, so the report date is in UTC either way.
			var changesReport = new ServerChangesReport<ScanFlowMember, int>
			{
				ReportDate = scanFlowMembersChanges.SyncDateTime.ToUniversalTime()
			};


			foreach (var brokerMemberModel in scanFlowMembersChanges.ChangedItems)
			{
				// Removed members are not converted, so a removed member with neither a user ID
				// nor a group ID does not reach the throw in GetScanFlowMember.
				if (brokerMemberModel.Removed)
				{
					_logger.Info($"Adicionado scanFlowMemberId: {brokerMemberModel.ID} na lista de itens removidos.");
					changesReport.RemovedItems.Add(brokerMemberModel.ID);
				}
				else
				{
					var scanFlowMember = GetScanFlowMember(brokerMemberModel);
					changesReport.ChangedItems.Add(scanFlowMember);
				}
			}

			return changesReport;
		}

		/// <summary>
		/// Returns the full list of flows from the server rather than an incremental report; an
		/// exception while converting any one flow propagates and no flows are returned.
		/// </summary>
		public List<ScanFlow> GetScanFlows(string identityToken)
		{
			_logger.Debug("Efetuando chamada de busca de ScanFlows no portal 360.");

			var scanFlowsChanges = _scanFlowsApi.GetScanFlows(identityToken);

			_logger.DebugFormat("Quantidade de ScanFlows encontrados no servidor: {0}.", scanFlowsChanges.ChangedItems.Count);

			var scanFlowList = new List<ScanFlow>();

			foreach (var scanFlowModel in scanFlowsChanges.ChangedItems)
			{
				var scanFlow = GetScanFlow(scanFlowModel);
				scanFlowList.Add(scanFlow);
			}
			return scanFlowList;
		}

		public IEnumerable<ScanFlowSharePointSettings> GetScanFlowSharePointSettings(string identityToken)
		{
			_logger.Debug("Efetuando chamada de busca de ScanFlowSharePointSettings no portal 360.");

			var scanFlowSharePointSettingsReport = _scanFlowsApi.GetScanFlowSharePointSettings(identityToken);

			var scanFlowSharePointSettingsList = new List<ScanFlowSharePointSettings>();

			// Assumindo que sempre virá apenas os itens atualizados, fazendo com que não seja necessário processar os itens removidos
			foreach (var scanFlowSharePointSettingModel in scanFlowSharePointSettingsReport.ChangedItems)
			{
				var scanFlowSharePointSetting = GetScanFlowSharePointSettings(scanFlowSharePointSettingModel);
				scanFlowSharePointSettingsList.Add(scanFlowSharePointSetting);
			}

			return scanFlowSharePointSettingsList;
		}

		/// <summary>
		/// Copies the connection data one to one and marks every setting fetched here as online.
		/// </summary>
		private ScanFlowSharePointSettings GetScanFlowSharePointSettings(ScanFlowSharePointSettingsModel scanFlowSharePointSettingModel)
		{
			_logger.Debug($"{nameof(scanFlowSharePointSettingModel.ID)}: {scanFlowSharePointSettingModel.ID}");
			_logger.Debug($"ServerUrl: {scanFlowSharePointSettingModel.ServerUrl}");
			_logger.Debug($"User: {scanFlowSharePointSettingModel.User}");
			// Only a fixed mask is logged, so the password never reaches the log, while it is
			// still copied into the entity below.
			_logger.Debug("Password: ********");

			return new ScanFlowSharePointSettings
			{
				PrimaryKeyDC = scanFlowSharePointSettingModel.ID,
				ServerUrl = scanFlowSharePointSettingModel.ServerUrl,
				Login = scanFlowSharePointSettingModel.User,
				Password = scanFlowSharePointSettingModel.Password,
				IsOnline = true,
			};
		}

		/// <summary>
		/// Copies each field one to one; only the encryption mode goes through a mapping, which
		/// throws on a value it does not know.
		/// </summary>
		private ScanFlowFtpSettings GetScanFlowFtpSettings(ScanFlowFtpSettingsModel scanFlowFtpSettingModel)
		{
			_logger.Debug($"{nameof(scanFlowFtpSettingModel.ID)}: {scanFlowFtpSettingModel.ID}");
			_logger.Debug($"Address: {scanFlowFtpSettingModel.Address}");
			_logger.Debug($"Domain: {scanFlowFtpSettingModel.Domain}");
			_logger.Debug($"User: {scanFlowFtpSettingModel.User}");
			_logger.Debug("Password: ********");
			_logger.Debug($"{nameof(scanFlowFtpSettingModel.Port)}: {scanFlowFtpSettingModel.Port}");
			_logger.Debug($"{nameof(scanFlowFtpSettingModel.UseAnonymousUser)}: {scanFlowFtpSettingModel.UseAnonymousUser}");
			_logger.Debug($"{nameof(scanFlowFtpSettingModel.EncryptionMode)}: {scanFlowFtpSettingModel.EncryptionMode}");

			return new ScanFlowFtpSettings
			{
				PrimaryKeyDC = scanFlowFtpSettingModel.ID,
				Address = scanFlowFtpSettingModel.Address,
				Domain = scanFlowFtpSettingModel.Domain,
				User = scanFlowFtpSettingModel.User,
				Password = scanFlowFtpSettingModel.Password,
				UseAnonymousUser = scanFlowFtpSettingModel.UseAnonymousUser,
				Port = scanFlowFtpSettingModel.Port,
				EncryptionMode = GetScanFlowFtpEncryptionMode(scanFlowFtpSettingModel.EncryptionMode)
			};
		}

		/// <summary>
		/// Maps ExplicitSSL to Explicit, ImplicitSSL to Implicit, StartTLS to Auto and None to
		/// None. Any other value throws ArgumentException, unlike the other enum mappers here,
		/// which throw InvalidEnumArgumentException.
		/// </summary>
		private Domain.ScanFlowModule.ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode GetScanFlowFtpEncryptionMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ScanFlowFtpEncryptionMode scanFlowFtpEncryptionMode)
		{
			switch (scanFlowFtpEncryptionMode)
			{
				case ScanFlowFtpEncryptionMode.ExplicitSSL: return Domain.ScanFlowModule.ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.Explicit;
				case ScanFlowFtpEncryptionMode.ImplicitSSL: return Domain.ScanFlowModule.ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.Implicit;
				case ScanFlowFtpEncryptionMode.StartTLS: return Domain.ScanFlowModule.ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.Auto;
				case ScanFlowFtpEncryptionMode.None: return Domain.ScanFlowModule.ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.None;
				default: throw new ArgumentException("Unknown ScanFlowFtpEncryptionMode");
			}
		}

		/// <summary>
		/// The member subtype is chosen by which ID is non-zero, with the user checked first: a
		/// model with UserID 5 and UserGroupID 9 becomes a user member for user 5 and the group is
		/// ignored. With both IDs zero it throws. User and UserGroup are stubs that carry only
		/// their key.
		/// </summary>
		private ScanFlowMember GetScanFlowMember(ScanFlowMemberModel scanFlowMemberModel)
		{
			_logger.Debug($"Efetuando parse de membro.");
			_logger.Debug($"ID: {scanFlowMemberModel.ID}.");
			_logger.Debug($"ScanFlowId: {scanFlowMemberModel.ScanFlowID}.");
			_logger.Debug($"UserId: {scanFlowMemberModel.UserID}.");
			_logger.Debug($"UserGroupId: {scanFlowMemberModel.UserGroupID}.");
			_logger.Debug($"Removed: {scanFlowMemberModel.Removed}.");

			ScanFlowMember scanFlowMember = null;

			if (scanFlowMemberModel.UserID != 0)
			{
				scanFlowMember = new UserScanFlowMember
				{
					User = new User
					{
						PrimaryKeyDC = scanFlowMemberModel.UserID
					}
				};
			}
			else if (scanFlowMemberModel.UserGroupID != 0)
			{
				scanFlowMember = new UserGroupScanFlowMember
				{
					UserGroup = new UserGroup
					{
						PrimaryKeyDC = scanFlowMemberModel.UserGroupID
					}
				};
			}

			// The flow key and member key are set after the branch because both subtypes share
			// them.
			if (scanFlowMember != null) {
				scanFlowMember.ScanFlowPrimarykeyDC = scanFlowMemberModel.ScanFlowID;
				scanFlowMember.PrimaryKeyDC = scanFlowMemberModel.ID;
			}
			else
			{
				throw new ArgumentException("Unknown ScanFlowMemberType.");
			}

			return scanFlowMember;
		}

		/// <summary>
		/// Reads ScanProperties, Destination and Destination.IntegrationBehavior without null
		/// checks, so the model must carry all three.
		/// </summary>
		private ScanFlow GetScanFlow(ScanFlowModel scanFlowModelToParse)
		{
			_logger.DebugFormat("Realizando parse do ScanFlow: {0}.", scanFlowModelToParse.Name);
			_logger.DebugFormat("PrimaryKeyDC: {0}.", scanFlowModelToParse.ID);
			_logger.DebugFormat("Nome do grupo: {0}.", scanFlowModelToParse.ScanFlowGroupName);
			_logger.DebugFormat("ApplicableToAll: {0}.", scanFlowModelToParse.ApplicableToAll);

			var scanFlowToReturn = new ScanFlow
			{
				PrimaryKeyDC = scanFlowModelToParse.ID,
				Name = scanFlowModelToParse.Name,
				ScanFlowGroupName = scanFlowModelToParse.ScanFlowGroupName,
				ApplicableToAll = scanFlowModelToParse.ApplicableToAll,
				ScanFlowFtpSettings = ParseScanFlowFtpSettings(scanFlowModelToParse.Destination),
				ScanFlowSharePointSettings = ParseScanFlowSharePointSettings(scanFlowModelToParse.Destination),

				ScanProperties = new ScanProperties
				{
					ColorMode = ParseColorMode(scanFlowModelToParse.ScanProperties.ColorMode),
					ChangeableColorMode = scanFlowModelToParse.ScanProperties.ChangeableColorMode,

					DigitalizationQuality = scanFlowModelToParse.ScanProperties.DigitalizationQuality,
					ChangeableDigitalizationQuality = scanFlowModelToParse.ScanProperties.ChangeableDigitalizationQuality,

					Orientation = ParseOrientation(scanFlowModelToParse.ScanProperties.Orientation),
					ChangeableOrientation = scanFlowModelToParse.ScanProperties.ChangeableOrientation,

					PaperSize = scanFlowModelToParse.ScanProperties.PaperSize,
					ChangeablePaperSize = scanFlowModelToParse.ScanProperties.ChangeablePaperSize,

					KeepBlankPages = scanFlowModelToParse.ScanProperties.KeepBlankPages,
					ChangeableKeepBlankPages = scanFlowModelToParse.ScanProperties.ChangeableKeepBlankPages,


					ScanMode = ParseScanMode(scanFlowModelToParse.ScanProperties.ScanMode),
					ChangeableScanMode = scanFlowModelToParse.ScanProperties.ChangeableScanMode,
				},

				Destination = new ScanFlowDestination
				{
					DefaultFolderPath = scanFlowModelToParse.Destination.DefaultFolderPath,
					FtpFolderPath = scanFlowModelToParse.Destination.FtpFolderPath,
					DestinationType = ParseDestinationType(scanFlowModelToParse.Destination.Destination),
					SharePointProperties = ParseDestinationSharePointProperties(scanFlowModelToParse.Destination.SharePointDestinationProperties),

					IntegrationBehavior = new ScanFlowIntegrationBehavior
					{
						Enabled = scanFlowModelToParse.Destination.IntegrationBehavior.Enabled,
						IntegrationFtpFolderPath = scanFlowModelToParse.Destination.IntegrationBehavior.FtpFolderPath,
						IntegrationFolderPath = scanFlowModelToParse.Destination.IntegrationBehavior.BatchDestinationPath,
						IntegrationDestinationType = ParseIntegrationDestinationType(
							scanFlowModelToParse.Destination.IntegrationBehavior.Enabled,
							scanFlowModelToParse.Destination.IntegrationBehavior.IntegrationType
						)
					}
				},
			};

			// Tags and steps are set after the initializer because each needs a reference to
			// scanFlowToReturn, which exists only once the initializer has finished.
			scanFlowToReturn.Destination.IntegrationBehavior.XMLTags = ParseScanFlowXmlTags(
				scanFlowModelToParse.Destination.IntegrationBehavior.Tags,
				scanFlowToReturn);

			scanFlowToReturn.Steps = ParseScanFlowSteps(scanFlowModelToParse.Steps, scanFlowToReturn);

			return scanFlowToReturn;
		}

		/// <summary>
		/// A null input gives an empty properties object instead of null, so the converted
		/// destination always has SharePoint properties to read.
		/// </summary>
		private SharePointDestinationProperties ParseDestinationSharePointProperties(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ISharePointDestinationProperties sharePointDestinationProperties)
		{
			var sharePointDestinationPropertiesToAdd = new SharePointDestinationProperties();

			if (sharePointDestinationProperties != null) {
				sharePointDestinationPropertiesToAdd.Site = sharePointDestinationProperties.Site;
				sharePointDestinationPropertiesToAdd.Library = sharePointDestinationProperties.Library;
				sharePointDestinationPropertiesToAdd.ClientFolder = sharePointDestinationProperties.ClientFolder;
			}

			return sharePointDestinationPropertiesToAdd;
		}

		/// <summary>
		/// Monochrome becomes BlackAndWhite; GrayScale and Color keep their names, and anything
		/// else throws.
		/// </summary>
		private ColorMode ParseColorMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ColorMode colorMode)
		{
			switch (colorMode)
			{
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ColorMode.GrayScale: return ColorMode.GrayScale;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ColorMode.Monochrome: return ColorMode.BlackAndWhite;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ColorMode.Color: return ColorMode.Color;

				default:
					throw new InvalidEnumArgumentException("Invalid value on ScanFlow ColorMode");
			}
		}

		/// <summary>
		/// The integration FTP setting wins over the destination's own connection. With Enabled
		/// true, FtpSettingID 7 and FtpConnectionID 3 the key is 7; with Enabled false, or Enabled
		/// true but FtpSettingID null, the key is 3; with neither ID set the result is null.
		/// </summary>
		private ScanFlowFtpSettings ParseScanFlowFtpSettings(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IDestination scanFlowDestinationModel)
		{
			// Se integração estiver habilitada, então a configuração de FTP para armazenamento dos arquivos é a configuração de integração
			if (scanFlowDestinationModel.IntegrationBehavior.Enabled && scanFlowDestinationModel.IntegrationBehavior.FtpSettingID != null)
			{
				return new ScanFlowFtpSettings
				{
					PrimaryKeyDC = scanFlowDestinationModel.IntegrationBehavior.FtpSettingID.Value
				};
			} 
			// Caso contrário, a configuração do destino do ScanFlow é a configuração de Ftp
			else if (scanFlowDestinationModel.FtpConnectionID != null)
			{
				return new ScanFlowFtpSettings
				{
					PrimaryKeyDC = scanFlowDestinationModel.FtpConnectionID.Value
				};
			}
			
			return null;
		}

		private ScanFlowSharePointSettings ParseScanFlowSharePointSettings(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IDestination scanFlowDestinationModel)
		{
			// SharePointDestinationProperties is read only when the destination type is
			// SharePoint, so it must be present for SharePoint destinations; every other type
			// returns null.
			if (scanFlowDestinationModel.Destination == tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.SharePoint &&
			    scanFlowDestinationModel.SharePointDestinationProperties.SharePointConnectionID != null)
			{
				return new ScanFlowSharePointSettings
				{
					PrimaryKeyDC = scanFlowDestinationModel.SharePointDestinationProperties.SharePointConnectionID.Value
				};
			}
			return null;
		}

		private Orientation ParseOrientation(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.Orientation orientation)
		{
			switch (orientation)
			{
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.Orientation.Landscape: return Orientation.Landscape;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.Orientation.Portrait: return Orientation.Portrait;

				default:
					throw new InvalidEnumArgumentException("Invalid value on ScanFlow Orientation");
			}
		}

		/// <summary>
		/// The ScanMode alias names the server enum, so the parameter is the V5 type and the domain
		/// return type is written with its full name.
		/// </summary>
		private Domain.ScanFlowModule.ScanMode ParseScanMode(ScanMode scanMode)
		{
			switch (scanMode)
			{
				case ScanMode.Simplex: return Domain.ScanFlowModule.ScanMode.Simplex;
				case ScanMode.Duplex: return Domain.ScanFlowModule.ScanMode.Duplex;
				default:
					throw new InvalidEnumArgumentException("Invalid value on ScanFlow ScanMode");
			}
		}

		/// <summary>
		/// Email, Ftp and SharePoint keep their names; Workflow becomes None, Archive becomes
		/// UserFolder and LocalFolder becomes DefaultFolder.
		/// </summary>
		private DestinationType ParseDestinationType(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType destination)
		{
			switch (destination)
			{
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.Email: return DestinationType.Email;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.Ftp: return DestinationType.Ftp;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.Workflow: return DestinationType.None;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.Archive: return DestinationType.UserFolder;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.LocalFolder: return DestinationType.DefaultFolder;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.DestinationType.SharePoint: return DestinationType.SharePoint;

				default:
					throw new InvalidEnumArgumentException("Invalid value on ScanFlow DestinationType");
			}
		}

		private IntegrationDestinationType ParseIntegrationDestinationType(
			Boolean integrationEnabled, 
			tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IntegrationType integrationType
		) {
			// A disabled integration always maps to NotApply, whatever IntegrationType the server
			// sent, so an unknown type only throws when integration is enabled.
			if (!integrationEnabled)
				return IntegrationDestinationType.NotApply;
		
			// With integration enabled, Filesystem becomes Folder, Ftp stays Ftp and SharePoint
			// becomes Api.
			switch (integrationType)
			{
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IntegrationType.Filesystem: return IntegrationDestinationType.Folder;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IntegrationType.Ftp: return IntegrationDestinationType.Ftp;
				case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IntegrationType.SharePoint: return IntegrationDestinationType.Api;

				default:
					throw new InvalidEnumArgumentException("Invalid value on ScanFlow IntegrationType");
			}
		}

		/// <summary>
		/// A null tag list gives an empty list. Only tags that are TagModel instances are kept,
		/// because OfType skips any other ITag implementation without error; each kept tag points
		/// back to the flow.
		/// </summary>
		private List<ScanFlowXMLTag> ParseScanFlowXmlTags(IEnumerable<tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.ITag> tagsToParse, ScanFlow scanFlow)
		{
			var scanFlowTagsToAdd = new List<ScanFlowXMLTag>();

			if (tagsToParse != null)
			{
				var reportTags = tagsToParse.OfType<TagModel>();

				foreach (var reportTag in reportTags)
				{
					scanFlowTagsToAdd.Add(new ScanFlowXMLTag
					{
						Key = reportTag.Key,
						Value = reportTag.Value,
						ScanFlow = scanFlow
					});
				}
			}

			return scanFlowTagsToAdd;
		}

		/// <summary>
		/// Steps are added in the order the server sent them and keep the server's Order value
		/// without re-sorting; a null list gives an empty one. Any unknown type or digitalization
		/// step without settings aborts the whole flow.
		/// </summary>
		private List<ScanFlowStep> ParseScanFlowSteps(IEnumerable<tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.IStep> stepsToParse, ScanFlow scanFlow)
		{
			var scanFlowStepsToAdd = new List<ScanFlowStep>();

			if (stepsToParse != null)
			{
				foreach (var scanFlowStepSentFromServet in stepsToParse)
				{
					switch (scanFlowStepSentFromServet.Type)
					{
						case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.StepTypes.InstructionToUserStep:
							scanFlowStepsToAdd.Add(new ScanFlowInstructionToUserStep {
								PrimaryKeyDC = scanFlowStepSentFromServet.ID,
								Instruction = scanFlowStepSentFromServet.Instruction,
								Order = scanFlowStepSentFromServet.Order,
								ScanFlow = scanFlow
							});
							break;
						case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.StepTypes.TextStep:
							// Text and numeric steps may come without digitalization settings:
							// then HasDigitalization is false, AutomaticFileName false,
							// CustomFileName empty and the OCR type becomes 0 cast to the nullable
							// enum.
							scanFlowStepsToAdd.Add(new ScanFlowTextStep
							{
								PrimaryKeyDC = scanFlowStepSentFromServet.ID,
								Title = scanFlowStepSentFromServet.Title,
								Identification = scanFlowStepSentFromServet.Identification,
								HasDigitalization = scanFlowStepSentFromServet.DigitalizationFileSettings != null,
								AutomaticFileName = scanFlowStepSentFromServet.DigitalizationFileSettings != null && scanFlowStepSentFromServet.DigitalizationFileSettings.AutomaticFileName,
								CustomFileName = scanFlowStepSentFromServet.DigitalizationFileSettings != null ? scanFlowStepSentFromServet.DigitalizationFileSettings.CustomFileName : string.Empty,
								DigitalizationStepOcrType = scanFlowStepSentFromServet.DigitalizationFileSettings != null ? (ScanFlowDigitalizationStepOcrType?) scanFlowStepSentFromServet.DigitalizationFileSettings.DigitalizationStepOcrType : (ScanFlowDigitalizationStepOcrType?) 0,
								Order = scanFlowStepSentFromServet.Order,
								ScanFlow = scanFlow
							});
							break;
						case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.StepTypes.NumericStep:
							// Filled the same way as a text step, including the fallbacks used
							// when the digitalization settings are missing.
							scanFlowStepsToAdd.Add(new ScanFlowNumericStep
							{
								PrimaryKeyDC = scanFlowStepSentFromServet.ID,
								Title = scanFlowStepSentFromServet.Title,
								Identification = scanFlowStepSentFromServet.Identification,
								HasDigitalization = scanFlowStepSentFromServet.DigitalizationFileSettings != null,
								AutomaticFileName = scanFlowStepSentFromServet.DigitalizationFileSettings != null && scanFlowStepSentFromServet.DigitalizationFileSettings.AutomaticFileName,
								CustomFileName = scanFlowStepSentFromServet.DigitalizationFileSettings != null ? scanFlowStepSentFromServet.DigitalizationFileSettings.CustomFileName : string.Empty,
								DigitalizationStepOcrType = scanFlowStepSentFromServet.DigitalizationFileSettings != null ? (ScanFlowDigitalizationStepOcrType?) scanFlowStepSentFromServet.DigitalizationFileSettings.DigitalizationStepOcrType : (ScanFlowDigitalizationStepOcrType?) 0,
								Order = scanFlowStepSentFromServet.Order,
								ScanFlow = scanFlow
							});
							break;
						case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5.StepTypes.DigitalizationStep:
							// A digitalization step cannot exist without its settings, so a
							// missing one throws and aborts the conversion of the whole flow list.
							if (scanFlowStepSentFromServet.DigitalizationFileSettings == null)
							{
								throw new ArgumentNullException("stepsToParse.DigitalizationFileSettings", "ScanFlowDigitalizationStep must have valid digitalization settings");
							}

							scanFlowStepsToAdd.Add(new ScanFlowDigitalizationStep
							{
								PrimaryKeyDC = scanFlowStepSentFromServet.ID,
								Title = scanFlowStepSentFromServet.Title,
								Identification = scanFlowStepSentFromServet.Identification,
								AutomaticFileName = scanFlowStepSentFromServet.DigitalizationFileSettings.AutomaticFileName,
								CustomFileName = scanFlowStepSentFromServet.DigitalizationFileSettings.CustomFileName,
								DigitalizationStepOcrType = (ScanFlowDigitalizationStepOcrType)scanFlowStepSentFromServet.DigitalizationFileSettings.DigitalizationStepOcrType,
								Order = scanFlowStepSentFromServet.Order,
								ScanFlow = scanFlow
							});
							break;
						// A step type not listed above throws instead of being skipped.
						default:
							throw new InvalidEnumArgumentException("Invalid ScanFlowStep Type");
					}
				}
			}

			return scanFlowStepsToAdd;
		}
	}
}
