/*
 * Holds one column position for each field of the semicolon-separated quotas import file, as plain
 * get/set properties with no range checks or logic. The wizard's validation step in
 * IntermediateStep2 writes properties of these names as 0-based indexes, one less than the 1-based
 * column the user selected. Those values then travel inside the file characteristics that
 * IntermediateStep3 hands to the importer and serializes into the settings.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes
{
    /// <summary>
    /// Classe utilizada para mapeamento e de referência das colunas do arquivo csv que será usado para importar as cotas
    /// </summary>
    public class ColumnsFileMapped
    {
        /// <summary>
        /// Every index starts at 0, which reads as the first column. A field the wizard left
        /// unselected (selection 0) is written as -1 instead, so -1 is the marker for no column.
        /// </summary>
        private int _columnDomain;
        private int _columnLogon;
        private int _columnQuotas;
        private int _columnExpiration;
        private int _columnMonthly;
        private int _columnDateExpire;
        private int _columnPgsMono;
        private int _columnPgsColor;
        private int _columnIsLimited;


        public ColumnsFileMapped()
        {
        }

        public int ColumnDateExpire
        {
            get
            {
                return _columnDateExpire;
            }
            set
            {
                _columnDateExpire = value;
            }
        }

        public int ColumnMonthly
        {
            get
            {
                return _columnMonthly;
            }
            set
            {
                _columnMonthly = value;
            }
        }

        public int ColumnExpiration
        {
            get
            {
                return _columnExpiration;
            }
            set
            {
                _columnExpiration = value;
            }
        }

        public int ColumnQuotas
        {
            get
            {
                return _columnQuotas;
            }
            set
            {
                _columnQuotas = value;
            }
        }

        public int ColumnLogon
        {
            get
            {
                return _columnLogon;
            }
            set
            {
                _columnLogon = value;
            }
        }

        public int ColumnDomain
        {
            get
            {
                return _columnDomain;
            }
            set
            {
                _columnDomain = value;
            }
        }

        /// <summary>
        /// Also serves as the monetary quote value column, because the validation step requires
        /// this one selection for both page quotas and value quotas.
        /// </summary>
        public int ColumnPgsMono
        {
            get
            {
                return _columnPgsMono;
            }
            set
            {
                _columnPgsMono = value;
            }

        }

        public int ColumnPgsColor
        {
            get
            {
                return _columnPgsColor;
            }
            set
            {
                _columnPgsColor = value;
            }
        }

        public int ColumnIsLimited
        {
            get
            {
                return _columnIsLimited;
            }
            set
            {
                _columnIsLimited = value;
            }
        }

        /// <summary>
        /// It is written only after the validation step has required a corporate column, so on that
        /// path it is always 0 or more.
        /// </summary>
        public int ColumnCorporate { get; set; }
    }
}
