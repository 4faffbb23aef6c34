/*
 * Domain entity holding only a numeric ID and a name.
 */
namespace JalvaTec.tormeTro.Common.DirectoryHelper.Entities
{
    public class Domain
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
