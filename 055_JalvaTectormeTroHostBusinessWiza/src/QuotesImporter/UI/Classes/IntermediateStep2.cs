/*
 * Loads the chosen semicolon-separated quotas file into a DataTable for the wizard's mapping
 * screen, then validates the user's column selections against that file. InitializeStep must run
 * first: it creates the FileCharacteristics object and stores the table in it, and ValidateStep
 * later writes the mapped columns into that same object. Both public steps return a boolean and
 * leave the failure text in MsgError, while Initialize and Validate signal success with the
 * literal "OK". Column selections arrive 1-based, with 0 meaning not selected, and are stored
 * 0-based only after every check passes.
 */
using JalvaTec.Core.Globalization;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes
{
    public class IntermediateStep2
    {
        private string _filePath;
        private FileCharacteristics _fileCharacteristics;
        private string _msgError;
        private DataTable _dataFile;
        private bool _validFirstLine;
        private int _importType;
        private int _quoteType;
        /// <summary>
        /// Column selections as the wizard passes them: 1-based, with 0 meaning the user picked
        /// none.
        /// </summary>
        private int _iDomainName;
        private int _iUserName;
        private int _iExpiration;
        private int _iExpireDate;
        private int _iIsLimited;
        private int _iPgsMono;
        private int _iPgsColor;

        /// <summary>
        /// Public and written by ValidateStep. Validate copies it into a local of the same name
        /// before choosing which columns must have no blank cells.
        /// </summary>
        public bool _isExpirable;
        public int _iExpire;
        private int _iCorporate;

        public IntermediateStep2(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Valida as Etapas da primeira tela do Assistente de Importação de Cotas.
        /// verificando sempre a coluna SELECIONADA "-1" e trocando para "1" para validar o campo correspondente.
        /// Isso ocorre porque qdo o campo esta como "0" ele nao foi preenchido rendendo na validação atual
        /// </summary>
        /// <param name="importType">Tipo de Importação (Usuário ou Grupo)</param>
        /// <param name="quoteType">Tipo da Cota (Valor Monetário ou Páginas)</param>
        /// <param name="validFirstLine">Primeira linha do arquivo é válida?</param>
        /// <param name="iDomainName">Coluna do DOMÍNIO</param>
        /// <param name="iUserName">Coluna do NOME DE USUÁRIO</param>
        /// <param name="iExpiration">Coluna do PRAZO PARA VALIDADE DA COTA</param>
        /// <param name="iExpireDate">Validade da Cota</param>
        /// <param name="iIsLimited">Coluna que informa se a cota atribuída á usuário ilimitada ou não</param>
        /// <param name="iPgsMono">Coluna do PÁGINAS MONOCROMÁTICAS</param>
        /// <param name="iPgsColor">Coluna do PÁGINAS COLORIDAS</param>
        /// <returns>Mensagem de erro</returns>
        public bool ValidateStep(int importType, int quoteType, bool validFirstLine, int iDomainName, int iUserName,
            int iExpiration, int iExpire, int iExpireDate, bool isExpirable, int iPgsMono, int iPgsColor, int iIsLimited, int iCorporate)
        {
            // Arguments are copied into fields first because Validate and ValidatorColumns read
            // only the fields. Every call replaces all of them.
            _importType = importType;
            _quoteType = quoteType;
            _iDomainName = iDomainName;
            _iUserName = iUserName;
            _iIsLimited = iIsLimited;
            _iExpiration = iExpiration;
            _iExpireDate = iExpireDate;
            _iPgsMono = iPgsMono;
            _iPgsColor = iPgsColor;
            _validFirstLine = validFirstLine;
            _isExpirable = isExpirable;
            _iExpire = iExpire;
            _iCorporate = iCorporate;
            var result = this.Validate(_importType);
            // Validate answers either "OK" or a message. The message is kept for MsgError and the
            // caller gets only false.
            if (result != "OK")
            {
                _msgError = result;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Not cleared on success, so it holds the last failure from either step and means
        /// something only after a false return.
        /// </summary>
        public string MsgError
        {
            get
            {
                return _msgError;
            }
        }

        /// <summary>
        /// Null until InitializeStep succeeds. The same table instance is also stored as
        /// FileCharacteristics.FileMapped.
        /// </summary>
        public DataTable DataFile
        {
            get
            {
                return _dataFile;
            }
        }

        /// <summary>
        /// Created by each Initialize call. A ValidateStep made before any InitializeStep reaches
        /// the assignments into it with no object to write to.
        /// </summary>
        public FileCharacteristics FileCharacteristics
        {
            get
            {
                return _fileCharacteristics;
            }
        }

        /// <summary>
        /// Inicializa a etapa dois do Assistente de Importação de Cotas para Usuários
        /// </summary>
        /// <param name="validFirstLine">Primeira linha do arquivo é válida?</param>
        /// <returns>Mensagem de erro</returns>
        public bool InitializeStep(bool validFirstLine)
        {
            // This flag decides how the header is handled while loading. ValidateStep passes the
            // flag again, and that later value is the one stored in FileCharacteristics.
            _validFirstLine = validFirstLine;
            var result = this.Initialize();
            if (result != "OK")
            {
                _msgError = result;
                return false;
            }
            return true;
        }

        private string Initialize()
        {
            // A fresh object each time discards any mapping stored by an earlier validation.
            _fileCharacteristics = new FileCharacteristics();
            var response = LoadQuotesFile();
            if (response != "OK")
            {
                return response;
            }
            return "OK";
        }

        private string LoadQuotesFile()
        {
            DataTable dtbCSV = new DataTable("CSVTable");
            StreamReader streamReader = null;
            try
            {
                // Read with code page 28591, the same one ValidatorColumns uses, so both reads see
                // the same text. If the file cannot be opened, a localized prefix plus the
                // exception message is returned as the error.
                streamReader = new StreamReader(_filePath, Encoding.GetEncoding(28591));
            }
            catch (Exception ex)
            {
                return ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + "\r\n" + ex.Message;
            }
            // The first line fixes the column count for the whole table. An empty file gives a
            // table with no columns and no rows and is still reported as OK.
            string headerfile = streamReader.ReadLine();
            if (headerfile != null)
            {
                string[] columnHeader = headerfile.Split(';');

                // Without a header, columns get a localized generic name numbered from 1 and the
                // first line stays as data. With a header, names become the number plus the header
                // text, and reading moves on to the next line; for example, "dom;user" gives "1 -
                // dom" and "2 - user".
                if (!_validFirstLine)
                {
                    for (int i = 0; i < columnHeader.Length; i++)
                    {
                        dtbCSV.Columns.Add(new DataColumn(ResourceHelper.GetString("Field") + " " + Convert.ToString(i + 1), typeof(string)));
                    }
                }
                else
                {
                    for (int i = 0; i < columnHeader.Length; i++)
                    {
                        dtbCSV.Columns.Add(new DataColumn((i + 1) + " - " + columnHeader[i], typeof(string)));
                    }
                    headerfile = streamReader.ReadLine();
                }

                // From here on, headerfile holds each data line in turn.
                while (headerfile != null)
                {
                    DataRow dr = dtbCSV.NewRow();

                    string[] columnData = headerfile.Split(';');

                    // Only as many fields as the header has are copied: extra fields in a row are
                    // dropped, and a short row gets "" for each missing field through the caught
                    // index error. For example, with three columns the row "a;b" becomes "a", "b",
                    // "".
                    for (int iColumn = 0; iColumn < columnHeader.Length; iColumn++)
                    {
                        try
                        {
                            dr[iColumn] = columnData[iColumn];
                        }
                        catch
                        {
                            dr[iColumn] = "";
                        }

                    }
                    dtbCSV.Rows.Add(dr);
                    headerfile = streamReader.ReadLine();
                }
            }
            streamReader.Close();
            // Reached only when the file opened. The table is published both here and in
            // FileCharacteristics.
            _dataFile = dtbCSV;
            _fileCharacteristics.FileMapped = dtbCSV;

            return "OK";
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned as the message. Indexes
        /// are stored and "OK" returned only when all checks pass. importType selects the per-type
        /// checks, and values other than 1, 2 or 3 skip them.
        /// </summary>
        private string Validate(int importType)
        {
            bool _isExpirable = this._isExpirable;
            // The mono pages column is required for every import type. With quoteType 2 it means
            // monochrome pages, and otherwise it is the quote value column, hence the two
            // messages.
            if (_iPgsMono == 0)
            {
                if (_quoteType == 2)
                    return ResourceHelper.GetString("PleaseMappecolunmPagesMono");
                else
                    return ResourceHelper.GetString("PleaseMappeColumnQuotevalue");
            }
            else
            {
                // When the quota can expire, the expire date and expire columns must also have no
                // blank cells; otherwise only domain, user name and mono/value are checked. An
                // unselected column passes 0, which matches no cell.
                var columnNotBlank = _isExpirable
             ? ValidatorColumns(_iDomainName, _iUserName, _iPgsMono, _iExpireDate, _iExpire)
             : ValidatorColumns(_iDomainName, _iUserName, _iPgsMono);

                // Each blank cell adds one line giving the file's 0-based line number (header
                // included) and the 1-based column. For example, an empty second field on the
                // third line gives "linha: 2 Coluna: 2".
                if (columnNotBlank.Any())
                {
                    var bulider = new StringBuilder();
                    foreach (var x in columnNotBlank)
                    {
                        bulider.AppendLine($"\nlinha: {x.Item1} Coluna: {x.Item2}");
                    }

                    return "As seguintes colunas selecionadas estão em branco: " + bulider;
                }
            }

            // The corporate column is required for every import type and is checked only after the
            // blank-cell test passes.
            if (_iCorporate == 0)
                return ResourceHelper.GetString("PleaseMappeColumnCorp");

            // Import type 3 uses the user messages. Choosing an expire column also requires an
            // expire date column, and with quoteType 2 the color pages column is required as well.
            if (importType == 3)
            {
                if (_iDomainName == 0)
                    return ResourceHelper.GetString("PleaseMappeColunmDomainUser");

                else if (_iExpire > 0 && _iExpireDate == 0)
                    return ResourceHelper.GetString("PleaseSelectExpirationDateField");

                else if (_iUserName == 0)
                    return ResourceHelper.GetString("PleaseMappeColunmLogonUser");

                else if (_quoteType == 2)
                {
                    if (_iPgsColor == 0)
                        return ResourceHelper.GetString("PleaseMappeColunmPagesColor");
                }
            }
            else if (importType == 2)
            {
                // Group import requires the domain and name columns, reported with group wording,
                // then the page or value columns depending on quoteType.
                if (_iDomainName == 0)
                    return ResourceHelper.GetString("PleaseMappeColumnGroupDomain");

                else if (_iUserName == 0)
                    return ResourceHelper.GetString("PleaseMappeColumnGroupName");
                else
                {
                    if (_quoteType == 2)
                    {
                        if (_iPgsMono == 0)
                            return ResourceHelper.GetString("PleaseMappeColumnGroupPagesMono");
                        else if (_iPgsColor == 0)
                            return ResourceHelper.GetString("PleaseMappeColumnGroupPagesColor");
                    }
                    else if (_quoteType == 3)
                    {
                        if (_iPgsMono == 0)
                            return ResourceHelper.GetString("PleaseMappeColumnGroupQuotevalue");

                    }
                }
            }
            else if (importType == 1)
            {
                // User import uses the same messages as type 3 but without the expire date rule.
                // Domain and logon are checked first, then color pages for quoteType 2.
                if (_iDomainName == 0)
                    return ResourceHelper.GetString("PleaseMappeColunmDomainUser");

                else if (_iUserName == 0)
                    return ResourceHelper.GetString("PleaseMappeColunmLogonUser");
                else
                {
                    if (_quoteType == 2)
                    {
                        if (_iPgsMono == 0)
                            return ResourceHelper.GetString("PleaseMappecolunmPagesMono");
                        if (_iPgsColor == 0)
                            return ResourceHelper.GetString("PleaseMappeColunmPagesColor");
                    }
                    else if (_quoteType == 3)
                    {
                        if (_iPgsMono == 0)
                            return ResourceHelper.GetString("PleaseMappeColumnQuotevalue");
                    }
                }
            }
            // Each 1-based selection is stored 0-based, so an unselected column becomes -1; for
            // example, domain in column 2 is stored as 1. The expiration property receives the
            // iExpire selection.
            _fileCharacteristics.ValidFirstLine = _validFirstLine;
            _fileCharacteristics.Colunms.ColumnDomain = _iDomainName - 1;
            _fileCharacteristics.Colunms.ColumnDateExpire = _iExpireDate - 1;
            _fileCharacteristics.Colunms.ColumnExpiration = _iExpire - 1;
            _fileCharacteristics.Colunms.ColumnLogon = _iUserName - 1;
            _fileCharacteristics.Colunms.ColumnCorporate = _iCorporate - 1;
            _fileCharacteristics.Colunms.ColumnPgsMono = _iPgsMono - 1;
            _fileCharacteristics.Colunms.ColumnPgsColor = _iPgsColor - 1;
            _fileCharacteristics.Colunms.ColumnIsLimited = _iIsLimited - 1;
            return "OK";
        }
        /// <summary>
        /// Recebe intes das colunas que não podem estar vazias para verificar se durante o mapeamento ela não esta sem valor
        /// </summary>
        private List<Tuple<int, int>> ValidatorColumns(params int[] colunmsInts)
        {
            // Rereads the whole file with the same code page, header line included. For each line,
            // it keeps the positions of fields that are exactly empty when their 1-based number is
            // in the list. Spaces do not count as blank, and a line too short to reach a column
            // reports nothing for that column.
            List<Tuple<int, int>> tuples = new List<Tuple<int, int>>();
            var csvLines = File.ReadAllLines(_filePath, Encoding.GetEncoding(28591)).ToList();
            for (int i = 0; i < csvLines.Count; i++)
            {
                var currentLine = csvLines[i].Split(';').ToList();
                tuples.AddRange(currentLine
                    .Select((item, index) => new { Item = item, Index = index })
                    .Where(x => x.Item == string.Empty)
                    .Select(x => x.Index)
                    .ToList()
                    .Where(source => colunmsInts.Contains(source + 1))
                    .Select(source => new Tuple<int, int>(i, source + 1)));
            }
            return tuples;
        }
    }
}
