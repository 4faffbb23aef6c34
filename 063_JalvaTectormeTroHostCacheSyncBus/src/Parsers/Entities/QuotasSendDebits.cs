/*
 * Models a nested debit payload: QuotasSendDebits holds a host ID, a quota type and ObjectList
 * entries, and each entry holds typed text and its own DebitsList. Debit values, dates and flags
 * are all kept as strings, so any numeric or date conversion happens outside these classes.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
   public class DebitsList
   {
      public string QuotaDebitID { get; set; }
      public string DebitValue { get; set; }
      public string PrinterDeviceID { get; set; }
      public string DebitDate { get; set; }
      public string IsCorporative { get; set; }
   }

   public class ObjectList
   {
      public string ObjectText { get; set; }
      public string ObjectType { get; set; }
      public List<DebitsList> DebitsList { get; set; }
   }

   public class QuotasSendDebits
   {
      public string QuotaHostID { get; set; }
      public int QuotaType { get; set; }

      public List<ObjectList> ObjectList { get; set; }

   }

}
