/*
 * Reads ERP export files into DataSets and saves the ERP printer setup to disk. SAP job files and
 * SAP queue files are parsed into single-table DataSets; queue files may be comma-separated or
 * fixed-width. Cypress job lines first pass through FormatJobLine, which keeps quoted values that
 * contain commas in one field, before fixed field indexes are read. SaveFileNPL rebuilds a
 * LogsManager printer list from a printer DataSet, and MoveFileToHistory archives a processed file
 * under the work folder read from the registry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using System.Data;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public class ERPIntegration
    {
        /// <summary>
        /// Each holds the DataSet built by the last ReadSAPJobs or ReadCypressJobs call; every call
        /// replaces it and returns that same instance.
        /// </summary>
        private DataSet _DsSAPJobs;
        private DataSet _DsCypressJobs;

        public ERPIntegration()
        { }

        /// <summary>
        /// Creates the work folder and its ERP History subfolder if they are missing. It then moves
        /// the file there under a new name: SAP or CYPRESS, then the current local time parts
        /// joined without zero padding, then .csv. For example, month 3 and day 5 appear as 35, and
        /// the source file's own name and extension are dropped.
        /// </summary>
        public void MoveFileToHistory(string fileName, bool isSAP)
        { 
            string destFolder = JalvaTec.Core.Win32.Registry.Read(JalvaTec.Core.Win32.RegistryRoot.LocalMachine,@"SOFTWARE\JalvaTec","WorkFolder", "");
           
            if (!Directory.Exists(destFolder)) 
            {
                Directory.CreateDirectory(destFolder);
            }

            if(!Directory.Exists(destFolder + @"\JalvaTec\tormeTro\Host\ERP\History"))
            {
                Directory.CreateDirectory(destFolder + @"\JalvaTec\tormeTro\Host\ERP\History");
            }
            string newFileName = isSAP ? "SAP" : "CYPRESS";
            newFileName = newFileName + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".csv";
              
            File.Move(fileName, destFolder + @"\JalvaTec\tormeTro\Host\ERP\History\" + newFileName);  
        }

        /// <summary>
        /// Each comma-split line gives the printer name from field 9 and the share name from field
        /// 11. Reading stops at end of file or at the first empty or whitespace-only line, so lines
        /// after a blank one are never read. The finally block only advances the reader, so a line
        /// with fewer than 12 fields throws out of the method.
        /// </summary>
        public DataSet ReadSAPJobs(string IntegrationFilePath, bool LOCLEnabled)
        {
            _DsSAPJobs = new DataSet();

            DataTable dtSAPJobs = new DataTable("SAPJobs");
            
            dtSAPJobs.Columns.Add("PrinterName",typeof(string));
            dtSAPJobs.Columns.Add("PrinterShareName", typeof(string));
            
            StreamReader objStreamReader = new StreamReader(IntegrationFilePath,Encoding.UTF7);

            string line = objStreamReader.ReadLine();
            
            while (line != null && line.Trim().Length > 0)
            {            
                string[] columns = line.Split(',');

                try
                {                    
                    DataRow nr = dtSAPJobs.NewRow();

                    nr["PrinterName"] = columns[9].Trim();//nomeImpressora                                 
                    nr["PrinterShareName"] = columns[11].Trim();//Queue

                    // With LOCLEnabled every row is kept. Otherwise a share name equal to
                    // __default in any letter case, such as __DEFAULT, drops the row.
                    if (LOCLEnabled)
                    {
                        dtSAPJobs.Rows.Add(nr);
                    }
                    else
                    {
                        if (nr["PrinterShareName"].ToString().ToLower() != "__default")//caso seja necessário trabalhar em redirecionamento
                            dtSAPJobs.Rows.Add(nr);
                    }
                }
                finally
                {
                    line = objStreamReader.ReadLine();
                    }
            }
                objStreamReader.Close();

                _DsSAPJobs.Tables.Add(dtSAPJobs);

                return _DsSAPJobs;
            }

        /// <summary>
        /// A failure to open the file is rethrown as SAPQueuesFileNotFound. Any failure while
        /// parsing a line becomes SAPInvalidQueuesFile, and the original exception is lost.
        /// </summary>
        public DataSet ReadSAPQueues(string sapQueuesFilePath)
        { 
           DataSet _dsSapQueues = new DataSet();

            DataTable dtSAPQueues = new DataTable("SAPQueues");

            dtSAPQueues.Columns.Add("NAME", typeof(string));
            dtSAPQueues.Columns.Add("PAMETHOD", typeof(string));
            dtSAPQueues.Columns.Add("PAMODEL", typeof(string));
            dtSAPQueues.Columns.Add("PAPROSNAME", typeof(string));
  
             StreamReader sr;
            try
            {
                sr = new StreamReader(sapQueuesFilePath);
            }
            catch
            {
                throw new Exception("SAPQueuesFileNotFound");
            }

            string line = sr.ReadLine();

            while (line != null && line.Trim().Length > 0)
            {
                bool bflag = false;
                string[] columns = line.Split(',');
                
                try
                {
                    DataRow nr = dtSAPQueues.NewRow();
                    //Validate if is a valid item - Excel file saved by SAP
                    if (columns.Length == 13)
                    {
                        // A line that splits into exactly 13 comma fields takes its name from
                        // field 9, and field 11 fills both model and processing name. PAMETHOD is
                        // always empty.
                        nr["NAME"] = columns[9].Trim();
                        nr["PAMETHOD"] = "";
                        nr["PAMODEL"] = columns[11].Trim();
                        nr["PAPROSNAME"] = columns[11].Trim();
                    }
                    else
                    {

                        // Any other line is read as fixed-width text: the name is characters 107
                        // to 136 and the model characters 203 to 252. A line shorter than 253
                        // characters therefore ends the import with SAPInvalidQueuesFile.
                        nr["NAME"] = line.Substring(107, 30).Trim();
                        nr["PAMETHOD"] = "";           
                        nr["PAMODEL"] = line.Substring(203, 50).Trim();
                        nr["PAPROSNAME"] = line.Substring(203, 50).Trim();
  
                    }

                    // An exact, case-sensitive scan of the rows already added finds duplicates;
                    // the first row with a name is kept and later ones are skipped.
                    foreach (DataRow dR in dtSAPQueues.Rows)
                    {
                        if (dR["NAME"].ToString() == nr["NAME"].ToString())
                        {
                          bflag = true;
                          break;
                        }
                    }

                    if(!bflag)
                        dtSAPQueues.Rows.Add(nr);

                }
                catch
                {
                    throw new Exception("SAPInvalidQueuesFile");
                }
                finally
                {
                    line = sr.ReadLine();
                }
            }

            sr.Close();

            _dsSapQueues.Tables.Add(dtSAPQueues);

            return _dsSapQueues;
        }

        /// <summary>
        /// User, report and printer come from fields 34, 33 and 10 with their first and last
        /// characters, the quotes, cut off. Indexes refer to the fields after FormatJobLine has
        /// rejoined quoted values. Reading stops at the first blank line, and a failing line throws
        /// out of the method.
        /// </summary>
        public DataSet ReadCypressJobs(string IntegrationFilePath)
        {
            _DsCypressJobs = new DataSet();

            DataTable dtCypressJobs = new DataTable("CypressJobs");
            
            dtCypressJobs.Columns.Add("UserName", typeof(string));
            dtCypressJobs.Columns.Add("ReportName", typeof(string));
            dtCypressJobs.Columns.Add("DateTime", typeof(string));
            dtCypressJobs.Columns.Add("Pages", typeof(System.Int16));
            dtCypressJobs.Columns.Add("PrinterName", typeof(string));
            dtCypressJobs.Columns.Add("Duplex", typeof(string));
            dtCypressJobs.Columns.Add("Size", typeof(string));
            
            StreamReader objStreamReader = new StreamReader(IntegrationFilePath,Encoding.UTF7);
            
            string line = objStreamReader.ReadLine();

            while (line != null && line.Trim().Length > 0)
            {
                try
                {
                    string[] columns = FormatJobLine(line);

                    DataRow nr = dtCypressJobs.NewRow();

                    nr["UserName"] = columns[34].ToString().Substring(1, columns[34].ToString().Length - 2);;  //UserName                                
                    nr["ReportName"] = columns[33].ToString().Substring(1, columns[33].ToString().Length - 2); ; //rptName                                
                    // Field 19 is expected as a date, a space and an hour:minute time, and
                    // appending :00 adds seconds. The text from the space on has length 8 only
                    // when the hour has one digit: 9:30 becomes ' 9:30:00' and is padded to
                    // 09:30:00. A two-digit hour such as 14:30 yields 14:30:00.
                    string timeDate = columns[19] + ":00";
                    string horaauth;

                    if (timeDate.Substring(timeDate.IndexOf(" ")).Length == 8)
                    {
                        horaauth = "0" + timeDate.Substring(timeDate.IndexOf(" ") + 1, 7);
                    }
                    else
                    {
                        horaauth = timeDate.Substring(timeDate.IndexOf(" ") + 1, 8);
                    }

                    // The date is rebuilt from positions 0-3, 5-6 and 8-9, so one-character
                    // separators become slashes; an unpadded month or day shifts these positions.
                    nr["DateTime"] = timeDate.Substring(0, 4) + "/" + timeDate.Substring(5, 2) + "/" + timeDate.Substring(8, 2) + " " + horaauth;                                 

                    nr["PrinterName"] = columns[10].ToString().Substring(1, columns[10].ToString().Length - 2);//Óid Printer

                    nr["Pages"] = columns[24];
                    nr["Size"] = columns[22];//PaperSize

                    // Column 23 is sheets and 24 pages: 5 sheets with 10 or 9 pages counts as
                    // duplex (1), otherwise 0; one sheet with one page stays 0.
                    if (Convert.ToInt16(columns[23]) * 2 == Convert.ToInt16(columns[24]) || (Convert.ToInt16(columns[23]) * 2 == Convert.ToInt16(columns[24]) + 1 && Convert.ToInt16(columns[23]) > 1))//se o número de chapas for igual o número de páginas significa que está impresso single
                        nr["Duplex"] = 1;
                    else
                        nr["Duplex"] = 0;

                    dtCypressJobs.Rows.Add(nr);
                }
                finally
                {
                    line = objStreamReader.ReadLine();
                }
            }
            objStreamReader.Close();

            _DsCypressJobs.Tables.Add(dtCypressJobs);

            return _DsCypressJobs;
        }

        /// <summary>
        /// Splits on commas, then rejoins pieces of one quoted value. A piece that starts with a
        /// quote but does not end with one is joined, commas restored, to the following pieces
        /// until one ends with a quote. For example, a,"x,y",b gives a, "x,y", b. The array keeps
        /// the raw split length, so trailing entries stay null after a join, and quotes remain in
        /// the values.
        /// </summary>
        private string[] FormatJobLine(string line)// este método é necessário para separar o item quando que uma aspas próximo da vírgula
        {
            string[] pieces = line.Split(',');
            string[] fields = new string[pieces.Length];

            int j = 0;

            for(int i = 0; i < pieces.Length; i++) 
            {
                if (pieces[i].IndexOf('"') == 0 && pieces[i].LastIndexOf('"') != pieces[i].Length - 1) 
                {
                    int a;
                    for (a = i; true; a++) 
                    {                       
                        if (pieces[a].LastIndexOf('"') == pieces[a].Length - 1) 
                        {
                            fields[j] += pieces[a];
                            j++;
                            break;
                        }
                        fields[j] += pieces[a] + ",";
                    }
                    i = a;
                }
                else 
                {
                    fields[j] = pieces[i];
                    j++;
                }
            } 

            return fields;
        }
        
        /// <summary>
        /// Returns the whole file upper-cased as one string. A failure to open it is rethrown as
        /// CypressQueuesFileNotFound.
        /// </summary>
        public string ReadCypressQueues(string IntegrationFilePath)
         {
            StreamReader cypressQueueFile;

            try
            {
                cypressQueueFile = new StreamReader(IntegrationFilePath, Encoding.UTF7);
            }
            catch
            {
                throw new Exception("CypressQueuesFileNotFound");
            }

            string line = cypressQueueFile.ReadToEnd().ToUpper();

            cypressQueueFile.Close();

            return line;
        }

        /// <summary>
        /// Every .npl file in the ERP folder is first renamed to .npl.OLD, with any older .OLD of
        /// that name deleted first because File.Move fails on an existing target. The printer list
        /// is then cleared and refilled from the first table of dsPrinters before WriteFile is
        /// called.
        /// </summary>
        public void SaveFileNPL(JalvaTec.tormeTro.Common.Metadata.PrintLogs9.LogsManager logMgr, DataSet dsPrinters)
        {
            string destFolder = JalvaTec.Core.Win32.Registry.Read(JalvaTec.Core.Win32.RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", "");
            destFolder = destFolder + @"\JalvaTec\tormeTro\Host\ERP";

            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }

            string[] arFiles = Directory.GetFiles(destFolder, "*.npl");

            foreach(string sSourceFile in arFiles)
            {
                // A matching .OLD file left by an earlier run is replaced.
                File.Delete(sSourceFile + ".OLD");
                File.Move(sSourceFile, sSourceFile + ".OLD");
            }   

            logMgr.Printers.Clear();

            foreach (DataRow row in dsPrinters.Tables[0].Rows)
            {
                JalvaTec.tormeTro.Common.Metadata.PrintLogs9.Printer prt = new Printer();

                // The casts need IDPrinter to hold an int and the string columns to be non-null,
                // since DBNull throws InvalidCastException. DeviceModelName is filled from
                // QueueName.
                prt.ID = (int)row["IDPrinter"];
                prt.QueueName = (string)row["QueueName"];
                prt.QueueDriverName = (string)row["QueueDriverName"];
                prt.DeviceModelName =  (string)row["QueueName"];
                prt.AddressPort = (string)row["PortPrinter"];
                prt.AddressName = (string)row["AddressPrinter"];

                // An empty AddressPrinter makes a local printer whose port is its queue name.
                // Otherwise the printer is networked with port address:port, so address A and port
                // 9100 give A:9100.
                if (prt.AddressName == "")
                {
                    prt.PrinterType = PrinterTypes.Local;
                    prt.QueuePort = prt.QueueName;
                }
                else
                {
                    prt.PrinterType = PrinterTypes.Network;
                    prt.QueuePort = prt.AddressName + ":" + prt.AddressPort;
                }

                logMgr.Printers.Add(prt);
            }

            logMgr.WriteFile();
          }
     }
}
