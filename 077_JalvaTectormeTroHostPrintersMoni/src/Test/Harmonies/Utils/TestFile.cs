/*
 * Holds one test input file as raw bytes, a numeric type identifier and a file name.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils
{
    public class TestFile
    {
        public byte[] PhysicalFile { get; set; }
        public int FileTypeID { get; set; }
        public string FileName { get; set; }

    }
}
