/*
 * Describes how a quotas import file is laid out: the column positions that QuotesImporterProcess
 * reads each field from, a mapped DataTable, and whether the first line is a header to skip. The
 * constructor creates an empty ColumnsFileMapped, so Colunms is not null unless it is set to null.
 */
using JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes;
using System.Data;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter
{
    public class FileCharacteristics
    {
        bool _validFirstLine;
        [System.NonSerialized]
        DataTable _dtFileMapped;
        private ColumnsFileMapped _colunms;



        public FileCharacteristics()
        {
            _colunms = new ColumnsFileMapped();
        }


        public ColumnsFileMapped Colunms
        {
            get { return _colunms; }
            set { _colunms = value; }
        }

        public DataTable FileMapped
        {
            get
            {
                return _dtFileMapped;
            }
            set
            {
                _dtFileMapped = value;
            }
        }

        public bool ValidFirstLine
        {
            get
            {
                return _validFirstLine;
            }
            set
            {
                _validFirstLine = value;
            }
        }
    }
}
