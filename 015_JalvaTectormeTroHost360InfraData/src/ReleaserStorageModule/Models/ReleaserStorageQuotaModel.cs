/*
 * Holds a storage quota as an on/off flag together with a 64-bit value.
 */
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ReleaserStorageModule.Models
{
	public class ReleaserStorageQuotaModel : IReleaserStorageQuota
	{
		public bool Enabled { get; set; }
		public long Value { get; set; }
	}
}
