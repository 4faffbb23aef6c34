
/*
 * Plain holder for one interval's day, start and end, all kept as text.
 */
namespace JalvaTec.tormeTro.Host.Business
{
    public class MonitorationInterval
    {
        public string DayOftheWeek{get;set;}
        public string BeginMonitoration { get; set; }
        public string EndMonitoration { get; set; }

    }
}
