/*
 * Turns the print-log files (.npl) in the work folder's Logs directory into upload-ready files in
 * Logs\FilesToSend, as a subtype of ObjectToSend. ConsolidateFilesToSend drives one pass. It makes
 * sure the folders exist, loads the host's known printers and builds the work list in
 * _filesToConsolidate through GetNplFiles. Then it repeatedly takes the host code of the list's
 * first file, picks that host's newest file as master, merges the host's other files into it,
 * strips blocked users and splits the result into batches of at most 1000 jobs. Undersized or
 * unreadable files go to the Errors folder, and received or consolidated files can be copied to
 * trace folders. The helpers keep _filesToConsolidate in step with the files they move or delete.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using JalvaTec.Core.Logs;
using JalvaTec.Core.Win32;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

using log = JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using status = JalvaTec.tormeTro.Common.Metadata.StatusLogs6;
using File = System.IO.File;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
  public class NplFile : ObjectToSend
  {
    /// <summary>
    /// Printers already known to the host, loaded at the start of each pass.
    /// AddNewNetworkPrintersToHost appends the devices it finds or creates, so later files in the
    /// same pass do not repeat the lookup.
    /// </summary>
    private List<PrinterDevice> _hostPrinters;

    /// <summary>
    /// Full paths of files still waiting for consolidation. The main loop in ConsolidateFilesToSend
    /// reads the first entry and stops when the list is empty, so moves and deletes of listed files
    /// also remove them here.
    /// </summary>
    private List<string> _filesToConsolidate;
    /// <summary>
    /// Used both as the extension in directory search masks and as a substring test on lowercased
    /// file names.
    /// </summary>
    private const string FILE_PATTERN = ".npl";

    private string _logsFilePath;
    private string _logsHistoricPath;
    private string _logsErrorPath;
    private string[] _blockedUsers;
    private bool _blockedUsersEnabled;
    private string _forcedTitle;
    private string _filesToSendPath;
    /// <summary>
    /// Read from the registry in the constructor; when false, CopyNPLFiles returns at once and no
    /// trace copies are made.
    /// </summary>
    private bool _copyNPLFiles;

    #region Construtor

    public NplFile()
    {
      try
      {
        // The registry value defaults to "False" when absent; a value that Convert.ToBoolean
        // cannot parse throws, and the catch below leaves copying off.
        this._copyNPLFiles = Convert.ToBoolean(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "CopyNPLFiles", "False"));
      }
      catch (Exception ex)
      {
        this._copyNPLFiles = false;
        TraceHelper.Write("Falha ao verificar _copyNPLFiles: " + ex.Message);
      }

      this._blockedUsers = Settings.BlockedUsers;
      this._blockedUsersEnabled = Settings.BlockedUsersEnabled;
      this._forcedTitle = Settings.ForcedTitle;

      // All working folders hang off Settings.WorkFolder: Logs is scanned for incoming files,
      // Historic and FilesToSend sit beneath it, and Errors sits beside it.
      this._logsFilePath = Settings.WorkFolder + @"\Logs";
      this._logsHistoricPath = this._logsFilePath + @"\Historic";
      this._logsErrorPath = Settings.WorkFolder + @"\Errors";
      this._filesToSendPath = this._logsFilePath + @"\FilesToSend";

      // The upload URL and key depend on the server type; other types leave the URL unset and the
      // key empty.
      switch (Settings.ServerType)
      {
        default:
          this._key = string.Empty;
          return;

        case ServerSettings.ServerType.Cloud:
          this._key = CloudTormetro.EnterpriseKeyCloud;
          // Only the scheme comes from the HTTPS flag; the host part is chosen next, and both
          // branches end in the same service path.
          this._fullURL = CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";

          if (CloudTormetro.IsDatacenterJalvaTecCloud)
          {
            this._fullURL = this._fullURL + URlsDatacenterJalvaTec.NPL_JalvaTec_Server + "/nHWS_5/FilesTransfer.asmx";
          }
          else
          {
            this._fullURL = this._fullURL + CloudTormetro.OtherAddressCloud + "/nHWS_5/FilesTransfer.asmx";
          }
          return;

        case ServerSettings.ServerType.Hybrid:
          // In hybrid mode the enterprise key is used only when the 360 key flag is set; otherwise
          // it stays empty, as in the local case.
          this._key = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
          this._fullURL = HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
          this._fullURL = this._fullURL + HybridTormetro.OtherAddress360 + "/nHWS_5/FilesTransfer.asmx";
          return;

        case ServerSettings.ServerType.Local:
          this._key = string.Empty;
          this._fullURL = LocalTormetro.UseHTTPS ? "https://" : "http://";
          this._fullURL = this._fullURL + LocalTormetro.ServerAddress + "/nHWS_5/FilesTransfer.asmx";
          return;
      }
    }

    #endregion Construtor

    /// <summary>
    /// Consolida as STMs de cada host em um arquivo mestre
    /// </summary>
    public void ConsolidateFilesToSend()
    {
      string lastProccessingHostName;

      try
      {
        // Every later move into Errors or FilesToSend needs these folders, so the pass stops here
        // if they cannot be created.
        CreateLogsPath();
      }
      catch (Exception ex)
      {
        TraceHelper.Write("Não foi possivel encontrar diretórios de Logs.");
        TraceHelper.Write("Falha ao tentar criar diretórios de Logs. " + ex.Message);
        Tracer.TraceHelper.WriteInEventVwr("Falha ao tentar criar diretórios de Logs. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
        return;
      }

      lastProccessingHostName = "";
      try
      {
        // Must run before LoadFilesToConsolidate, because GetNplFiles calls
        // AddNewNetworkPrintersToHost, which searches and extends this list.
        _hostPrinters = PrinterDevice.GetAllPrintersDevices();
        LoadFilesToConsolidate();
        TraceHelper.Write("Quantidade de arquivos: " + _filesToConsolidate.Count.ToString());
        lastProccessingHostName = "";
        lastProccessingHostName = GetFirstHost();

        // Each iteration handles one host code. The loop ends only when GetFirstHost finds the
        // list empty, so every branch depends on removing the current host's files from
        // _filesToConsolidate.
        while (lastProccessingHostName != "")
        {
          // Host codes are the 12-character slices read by GetHostName. Numeric codes such as
          // 011011011011 are consolidated; any other code sends its first matching file in Logs to
          // Errors.
          if (IsNumber(lastProccessingHostName))
          {
            string firstFile = string.Empty;
            try
            {
              TraceHelper.Write("Consolida host " + lastProccessingHostName);
              // The asterisks only form a mask here; GetNewestFile strips them and matches the
              // bare code as a substring of each listed path.
              firstFile = GetNewestFile("*" + lastProccessingHostName + "*");
              TraceHelper.Write("Arquivo master " + firstFile);
              FileInfo fi = new FileInfo(firstFile);
              // Uses the same 280-byte threshold as GetNplFiles. The file is dropped from the list
              // before the move so the loop does not meet it again.
              if (fi.Length < 280) //Se o arquivo estiver vazio, envia para pasta de erro
              {
                TraceHelper.Write("Tamanho do arquivo NPL " + fi.Length.ToString() + " bytes. Mover para pasta Errors pois é menor que 280 bytes!");
                _filesToConsolidate.Remove(firstFile);

                if (!Directory.Exists(_logsErrorPath))
                {
                  Directory.CreateDirectory(_logsErrorPath);
                }
                if (File.Exists(_logsErrorPath + "\\" + fi.Name))
                {
                  File.Delete(_logsErrorPath + "\\" + fi.Name);
                }

                // Replace maps the Logs path onto the Errors path and keeps the file name; any
                // older copy in Errors was deleted just above, so the move does not collide.
                File.Move(fi.FullName, fi.FullName.Replace(_logsFilePath, _logsErrorPath));
                
              }
              else
              {
                ConsolidateHost(lastProccessingHostName, firstFile);
              }
            }
            catch (Exception ex)
            {
              // Dropping the master here lets GetFirstHost move on to the next entry instead of
              // retrying the same file.
              _filesToConsolidate.Remove(firstFile);
              TraceHelper.Write("Erro ao carregar arquivo master: " + firstFile + " " + ex.Message);
            }
          }
          else
          {
            // Takes the first file in Logs whose name contains the code, removes it from the work
            // list and moves it to Errors, replacing any copy already there.
            string file = Directory.GetFiles(_logsFilePath, "*" + lastProccessingHostName + "*")[0];
            _filesToConsolidate.Remove(file);
            string errorFile = file.Replace(_logsFilePath, _logsErrorPath);
            File.Delete(errorFile);
            File.Move(file, errorFile);
          }
          lastProccessingHostName = GetFirstHost();
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Write("Erro consolidando o host " + lastProccessingHostName + ". " + ex.Message);
        Tracer.TraceHelper.WriteInEventVwr("Erro consolidando o host " + lastProccessingHostName + ". " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
      }
    }

    public void LoadFilesToConsolidate()
    {
      // A new list is built each time, so entries from an earlier pass are discarded. When
      // GetNplFiles returns null, the list stays empty and the loop in ConsolidateFilesToSend has
      // nothing to do.
      _filesToConsolidate = new List<string>();
      string[] lst = GetNplFiles();
      if (lst != null)
      {
        _filesToConsolidate.AddRange(lst);
      }
    }

    /// <summary>
    /// Copia os arquivos .npl para as pastas de Traces
    /// </summary>
    /// <param name="fullPathNPL">Caminho até o arquivo npl</param>
    /// <param name="isConsolidated">true: caso o arquivo tenha sido consolidado.</param>
    private void CopyNPLFiles(string fullPathNPL, bool isConsolidated)
    {
      if (!this._copyNPLFiles) //Se a trace não está ativa cai fora
      {
        return;
      }

      try
      {
        if (!Directory.Exists(Settings.WorkFolder + @"\Traces\NPL\Received")) Directory.CreateDirectory(Settings.WorkFolder + @"\Traces\NPL\Received");
        if (!Directory.Exists(Settings.WorkFolder + @"\Traces\NPL\Consolidated")) Directory.CreateDirectory(Settings.WorkFolder + @"\Traces\NPL\Consolidated");

        // Received files go to Traces\NPL\Received and consolidated ones to
        // Traces\NPL\Consolidated, each under its own file name and overwriting any earlier copy.
        // Failures are only traced.
        if (isConsolidated) //Arquivo.npl consolidado
        {
          File.Copy(fullPathNPL, Settings.WorkFolder + @"\Traces\NPL\Consolidated\" + fullPathNPL.Substring(fullPathNPL.LastIndexOf(@"\") + 1), true);
        }
        else //Arquivo.npl recebido da estação
        {
          File.Copy(fullPathNPL, Settings.WorkFolder + @"\Traces\NPL\Received\" + fullPathNPL.Substring(fullPathNPL.LastIndexOf(@"\") + 1), true);
        }

      }
      catch (Exception ex)
      {
        TraceHelper.Write("Falha ao executar Copyfiles: " + fullPathNPL + " Erro: " + ex.Message);
      }
    }

    #region Métodos de Consolidação

    /// <summary>
    /// Accepts strings of digits with at most one dot and at most one minus sign, in the shapes the
    /// last pattern allows. For example "011011011011" and "-12" pass, "12-34" fails because the
    /// minus is not first, and "1.2.3" fails the two-dot test.
    /// </summary>
    private bool IsNumber(string strNumber)
    {

      Regex objNotNumberPattern = new Regex("[^0-9.-]");

      Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");

      Regex objTwoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");

      String strValidRealPattern = "(^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$)|(^([-]|[0-9])[0-9]*$)";

      Regex objNumberPattern = new Regex(strValidRealPattern);

      return !objNotNumberPattern.IsMatch(strNumber) &&
        !objTwoDotPattern.IsMatch(strNumber) &&
        !objTwoMinusPattern.IsMatch(strNumber) &&
        objNumberPattern.IsMatch(strNumber);

    }

    /// <summary>
    /// Returns the host code of the first listed file. Files whose code cannot be read are deleted
    /// from disk and from the list, and an empty string means the list ran out.
    /// </summary>
    private string GetFirstHost()
    {
      string pHostName = "";
      while (_filesToConsolidate.Count > 0)
      {
        pHostName = GetHostName(_filesToConsolidate[0]);
        if (pHostName != "")
        {
          break;
        }
        File.Delete(_filesToConsolidate[0]);
        _filesToConsolidate.Remove(_filesToConsolidate[0]);
      }
      return pHostName;
    }

    private string[] GetNplFiles()
    {
      List<string> arrLstLogs = new List<string>();
      // Searches only the top level of Logs, so the FilesToSend and Historic subfolders are not
      // read again.
      string[] logsArr = Directory.GetFiles(this._logsFilePath, "*" + FILE_PATTERN);

      //Copiar os arquivos recebidos
      foreach (string fileName in logsArr)
      {
        // Every received file is traced before any filtering, so rejected files also reach
        // Traces\NPL\Received when copying is on.
        CopyNPLFiles(fileName, false);
      }

      foreach (string fileName in logsArr)
      {
        try
        {
          TraceHelper.Write("verificando arquivo: " + fileName);
          // Files under 280 bytes never enter the work list: a 0-byte file is deleted, and
          // anything else is moved to Errors after any older copy with the same name there is
          // cleared.
          FileInfo fileInfo = new FileInfo(fileName);

          //Manda arquivos com 0 Kb pra pasta Errors para remover da pasta Logs
          if (fileInfo.Length < 280) //Se o arquivo estiver vazio, envia para pasta de erro
          {
            TraceHelper.Write("Tamanho do arquivo NPL " + fileInfo.Length.ToString() + " bytes. Mover para pasta Errors pois é menor que 280 bytes!");
            if (!Directory.Exists(this._logsErrorPath))
            {
              Directory.CreateDirectory(this._logsErrorPath);
            }
            if (File.Exists(this._logsErrorPath + "\\" + fileInfo.Name))
            {
              File.Delete(this._logsErrorPath + "\\" + fileInfo.Name);
            }

            if (fileInfo.Length == 0) //se o arquivo está vazio, deleta direto
            {
              try
              {
                TraceHelper.Write("Tamanho do arquivo NPL " + fileInfo.Length.ToString() + " bytes. Remover arquivo!");
                File.Delete(fileInfo.FullName);
              }
              catch (Exception)
              {
                TraceHelper.Write("Erro ao Remover o arquivo: " + fileInfo.FullName + " !");
              }
              continue;
            }
            try
            {
              File.Move(fileInfo.FullName, fileInfo.FullName.Replace(this._logsFilePath, this._logsErrorPath));
            }
            catch (Exception ex)
            {
              TraceHelper.Write("Erro ao mover o arquivo: " + fileInfo.FullName + " " + ex.Message);
            }
            continue;
          }

          // FileLogInfo is built from the file name alone; its Version decides below whether the
          // file joins the work list.
          log.FileLogInfo f = new log.FileLogInfo(fileInfo.Name);
          // The file is parsed here. An exception from this constructor reaches the outer catch,
          // which moves just this file to Errors and goes on with the next.
          log.LogsManager master = new log.LogsManager(fileInfo.FullName);
          try
          {
            // When this throws, every file sharing the base name goes to Errors and the whole
            // method returns null. LoadFilesToConsolidate then leaves the work list empty, even
            // for files accepted earlier in the loop.
            AddNewNetworkPrintersToHost(master);
            TraceHelper.Write("Dados do arquivo: " + fileInfo.FullName + " foram carregados com sucesso!");
          }
          catch (Exception ex)
          {
            FileInfo fi = new FileInfo(fileInfo.FullName);
            MoveFilesToErrors(fi.Name.Replace(fi.Extension, ".*"));
            TraceHelper.Write("Erro ao carregar dados do arquivo: " + fileInfo.FullName + ". Mover arquivo para pasta Errors! " + ex.Message);
            return null;
          }

          // Embedded and collector logs skip consolidation. They are rewritten straight into
          // FilesToSend under the same name with the host's enterprise key and copied to the
          // consolidated trace, and then the original is deleted.
          if (master.IsEmbedded || master.ProductName.ToLower().Contains("collector"))
          {
            master.EnterpriseKey = EnterpriseKey;
            master.Folder = this._filesToSendPath;
            master.LogName = fileInfo.Name;
            master.WriteFile();
            CopyNPLFiles(master.FullName, true);
            TraceHelper.Write("Arquivo escrito em: " + this._filesToSendPath + "\\" + fileInfo.Name);
            File.Delete(fileName);
            TraceHelper.Write("Arquivo removido em: " + fileName);
          }
          else
          {
            // Only versions 7, 8 and 9 are queued; files of other versions stay in Logs untouched
            // and are read again on the next pass.
            if (f.Version == 9 || f.Version == 8 || f.Version == 7)
            {
              arrLstLogs.Add(fileName);
            }
          }

        }
        catch (Exception ex)
        {
          // A failure for one file moves only that file to Errors, and the loop continues with the
          // next.
          TraceHelper.Write("Falha em GetNplFiles(): " + ex.Message + ex.StackTrace.ToString());

          FileInfo fileInfo = new FileInfo(fileName);
          try
          {
            TraceHelper.Write("Mover o arquivo: " + fileInfo.FullName + " para erros!");
            File.Move(fileInfo.FullName, fileInfo.FullName.Replace(this._logsFilePath, this._logsErrorPath));
          }
          catch (Exception ex2)
          {
            TraceHelper.Write("Erro ao mover o arquivo: " + fileInfo.FullName + "! " + ex2.Message);
          }
        }

      }
      return arrLstLogs.ToArray();
    }

    /// <summary>
    /// Names starting with "07-" or "08-" hold the code at offset 21, all others at offset 24. A
    /// name too short for the slice makes Substring throw, and the method returns "".
    /// </summary>
    private string GetHostName(string file)
    {
      try
      {
        FileInfo fi = new FileInfo(file);
        if ((fi.Name.IndexOf("07-", StringComparison.Ordinal) == 0) || (fi.Name.IndexOf("08-", StringComparison.Ordinal) == 0))
        {
          return fi.Name.Substring(21, 12);
        }
        else
        {
          return fi.Name.Substring(24, 12);
        }
      }
      catch
      {
        return "";
      }
    }

    public string GetNewestFile(string Host)
    {
      // The start value lies far in the past, so any parsed date is later than it.
      DateTime newestDate = DateTime.Now.AddYears(-500);

      string hostFilter = Host.Replace("*", "");
      string firstFile = "";

      // Where is evaluated lazily, so each comparison uses the newestDate updated inside the loop.
      // The result is the file with the latest date, or the earlier one in list order on a tie.
      // For dates 10:00, 09:00 and 11:00, the loop takes the first, skips the second and then
      // takes the third. If no path matches, the result is "".
      foreach (string item in _filesToConsolidate.FindAll(f => f.Contains(hostFilter)).Where((file) => GetHostDate(file) > newestDate))
      {
        newestDate = GetHostDate(item);
        firstFile = item;
      }
      return firstFile;
    }

    /// <summary>
    /// Reads the yyyyMMddHHmmss stamp at offset 3 for "07-" or "08-" names and at offset 6
    /// otherwise. If the stamp cannot be read, the error is traced and the current time is
    /// returned, which makes such a file look newest to GetNewestFile.
    /// </summary>
    private DateTime GetHostDate(string file)
    {
      FileInfo fi = new FileInfo(file);
      DateTime HostDate = DateTime.Now;

      string nameFile = fi.Name;
      int Index = 0;

      try
      {
        if ((fi.Name.IndexOf("07-") == 0) || (fi.Name.IndexOf("08-") == 0))
        {
          Index = 3;
        }
        else
        {
          Index = 6;
        }

        string Ano = nameFile.Substring(Index, 4);
        string Mes = nameFile.Substring(Index + 4, 2);
        string Dia = nameFile.Substring(Index + 6, 2);
        string Hora = nameFile.Substring(Index + 8, 2);
        string Minuto = nameFile.Substring(Index + 10, 2);
        string Segundo = nameFile.Substring(Index + 12, 2);

        HostDate = new DateTime(Convert.ToInt16(Ano), Convert.ToInt16(Mes), Convert.ToInt16(Dia), Convert.ToInt16(Hora), Convert.ToInt16(Minuto), Convert.ToInt16(Segundo));
      }
      catch (Exception ex)
      {
        TraceHelper.Write("Erro ao identificar a data no nome do arquivo durante o processo de consolidação: " + ex.Message);
      }

      return HostDate;
    }

    private void ConsolidateHost(string host, string firstFile)
    {

      // A master whose lowercased name lacks ".npl" is moved to Errors together with every file of
      // the same base name, and an error event is published.
      if ((firstFile.ToLower().IndexOf(FILE_PATTERN) == -1))
      {
        FileInfo fi = new FileInfo(firstFile);
        MoveFilesToErrors(fi.Name.Replace(fi.Extension, ".*"));
        LogHelper.Publish("EVENTERROR_PROCESSFILE,'" + fi.Name + "'");
        return;
      }

      log.LogsManager logMaster = GetPrintLog(firstFile);
      TraceHelper.Write("LogMaster : " + firstFile);
      // The master gets the host's enterprise key and is rewritten in place before any slave is
      // merged.
      logMaster.EnterpriseKey = EnterpriseKey;
      if ((firstFile.ToLower().IndexOf(FILE_PATTERN) > 0))
      {
        logMaster.WriteFile();
      }


      // VerifyHost is false for codes made of one repeated three-character group, such as the four
      // codes tested below, so those hosts skip merging.
      if (VerifyHost(host))
      {
        // Reads the folder again rather than the work list, so slaves are found even if they were
        // already dropped from it. The master itself is skipped by the case-insensitive name
        // comparison.
        string[] filesArr = GetFiles(this._logsFilePath, "*" + host + "*" + FILE_PATTERN);
        for (int i = 0; i <= filesArr.Length - 1; i++)
        {
          // When the entry is the master, the else branch removes it from the work list.
          if ((System.String.Compare(filesArr[i], firstFile, true) != 0) && (filesArr[i] != String.Empty))
          {
            FileInfo splitFile = new FileInfo(filesArr[i]);

            // Undersized slaves are handled like undersized masters: they are dropped from the
            // list and moved to Errors, replacing any older copy.
            if (splitFile.Length < 280) //Se o arquivo estiver vazio, envia para pasta de erro
            {
              this._filesToConsolidate.Remove(splitFile.FullName);

              if (!Directory.Exists(this._logsErrorPath))
              {
                Directory.CreateDirectory(this._logsErrorPath);
              }
              if (File.Exists(this._logsErrorPath + "\\" + splitFile.Name))
              {
                File.Delete(this._logsErrorPath + "\\" + splitFile.Name);
              }

              File.Move(splitFile.FullName, splitFile.FullName.Replace(this._logsFilePath, this._logsErrorPath));
            }
            else
            {
              log.LogsManager splitLog = GetPrintLog(filesArr[i]);
              TraceHelper.Write("LogSlave : " + filesArr[i]);

              // A slave is merged only if it parsed and comes from the same computer name and
              // product as the master; other slaves are left in place.
              if ((splitLog != null) && (logMaster.Computer.ComputerName == splitLog.Computer.ComputerName) && (logMaster.ProductName == splitLog.ProductName))
              {
                // Merging stops at the first slave that would push the master over 10000 jobs, and
                // the remaining slaves are left as they are.
                if ((logMaster.PrintJobs.Count + splitLog.PrintJobs.Count) > 10000)
                {
                  break;
                }
                if (splitLog.PrintJobs.Count == 0)
                {
                  // DeleteFiles also removes the slave from the work list.
                  DeleteFiles(this._logsFilePath, splitFile.Name);
                }
                else
                {
                  JoinLogInfo(ref logMaster, splitLog);
                  DeleteFiles(this._logsFilePath, splitFile.Name);
                  // The master is rewritten after each merge, right after the merged slave file is
                  // deleted, so the disk keeps the merged jobs.
                  logMaster.WriteFile();
                }
              }
            }
          }
          else
          {
            this._filesToConsolidate.Remove(firstFile);
          }
        }
      }

      // Blocked users are removed after merging, so jobs that came from slaves are filtered as
      // well.
      if (_blockedUsersEnabled)
      {
        TraceHelper.Write("Retira usuários bloqueados");
        BlockedUsersJobsLog(ref logMaster);
        logMaster.WriteFile();
      }

      // These are the four repeated-group codes that skipped merging; their network printers get
      // MAC and serial filled in from the stored devices.
      if (host == "011011011011" || host == "012012012012" || host == "014014014014" || host == "018018018018")
      {
        SearchPrintersData(ref logMaster);
      }

      TraceHelper.Write("Quebra o arquivo consolidado");
      // BreakLogs delivers the master, whole or split, to FilesToSend.
      BreakLogs(firstFile, logMaster);
    }

    private string[] GetFiles(string path, string pattern)
    {
      // A pattern may hold several masks separated by ";". Results are concatenated in mask order,
      // so a file matching two masks appears twice.
      string[] patterns = pattern.Split(";".ToCharArray());

      ArrayList arl = new ArrayList();
      foreach (string[] files in patterns.Select(s => Directory.GetFiles(path, s)))
      {
        arl.AddRange(files);
      }

      string[] files1 = new string[arl.Count];
      for (int i = 0; i < arl.Count; i++)
      {
        files1[i] = arl[i].ToString();
      }

      return files1;
    }

    private bool VerifyHost(string host)
    {
      // Every occurrence of the first three characters is removed. For example "011011011011"
      // becomes empty and returns false, while "011011011012" leaves "012" and returns true. A
      // code shorter than three characters makes Substring throw.
      string prefix = host.Substring(0, 3);
      return (host.Replace(prefix, "") != "");
    }

    /// <summary>
    /// Matching files in Errors are deleted first so the moves cannot collide; then every match in
    /// Logs is moved. The work list is not updated here.
    /// </summary>
    private void MoveFilesToErrors(string pattern)
    {

      DeleteFiles(this._logsErrorPath, pattern);
      string[] filesArr = Directory.GetFiles(this._logsFilePath, pattern);

      for (int i = 0; i <= filesArr.Length - 1; i++)
      {
        FileInfo fi = new FileInfo(filesArr[i]);
        File.Move(filesArr[i], this._logsErrorPath + "\\" + fi.Name);
      }
    }

    /// <summary>
    /// Returns null for names without ".npl" past the first character and for files that fail to
    /// parse. In the second case, every file of the same base name is moved to Errors first.
    /// </summary>
    private log.LogsManager GetPrintLog(string fileName)
    {
      log.LogsManager master = null;
      if ((fileName.ToLower().IndexOf(FILE_PATTERN) > 0))
      {
        try
        {
          master = new log.LogsManager(fileName);
        }
        catch (Exception ex)
        {
          FileInfo fi = new FileInfo(fileName);
          MoveFilesToErrors(fi.Name.Replace(fi.Extension, ".*"));
          TraceHelper.Write("Erro ao carregar dados do arquivo: " + fileName + ". Mover arquivo para pasta Errors! " + ex.Message);
          return null;
        }
      }
      return master;
    }

    /// <summary>
    /// Adiciona novas impressoras de rede ao host se autorizado
    /// </summary>
    /// <param name="logMaster"></param>
    private void AddNewNetworkPrintersToHost(log.LogsManager logMaster)
    {
      // Runs only when discovery by consolidation is enabled. Each network printer in the log
      // whose address is not yet in _hostPrinters is looked up or created.
      if (AdvancedSettings.DiscoverySettings.AddPrintersByConsolidation)
      {
        foreach (log.Printer printerLog in logMaster.Printers)
        {
          if (printerLog.PrinterType == log.PrinterTypes.Network)
          {
            // Addresses are compared exactly, with case counting.
            PrinterDevice printerDevice = this._hostPrinters.Find(p => p.AddressName.Equals(printerLog.AddressName, StringComparison.InvariantCulture));
            if (printerDevice == null) //se essa impressora ainda não foi discoverada pelo host
            {
              // A printer is skipped only when the manufacturer restriction is on and its
              // manufacturer is not in the allowed list, compared case-insensitively.
              if (!(AdvancedSettings.DiscoverySettings.DiscoveryManufacturerRestrictionEnabled &&
                  !AdvancedSettings.DiscoverySettings.DiscoveryAllowedManufacturers.Exists(p => p.ToLower().Equals(printerLog.DeviceManufacturer.ToLower()))))
              {
                printerDevice = PrinterDevice.GetPrinterDeviceByAdressName(printerLog.AddressName);
                if (printerDevice == null)
                {
                  // A device not stored yet is created with the default SNMP entry and HTTP
                  // credential and then saved. In either case it is cached, so later files skip
                  // it.
                  printerDevice = new PrinterDevice();
                  printerDevice.AddressName = printerLog.AddressName;
                  printerDevice.SnmpEntry = SnmpEntry.GetDefault();
                  printerDevice.HttpCredential = HttpCredential.GetDefault();
                  printerDevice.IsUseMibPrinterDeviceName = Settings.GetDeviceNamedFromDeviceMIB;
                  printerDevice.Save();
                }
                this._hostPrinters.Add(printerDevice);
              }
            }
          }
        }
      }

    }

    private void DeleteFiles(string path, string pattern)
    {
      try
      {
        // Each match is removed from the work list before it is deleted. Any exception ends the
        // loop silently and leaves the remaining matches in place.
        foreach (string file in Directory.GetFiles(path, pattern))
        {
          if (this._filesToConsolidate != null)
          {
            this._filesToConsolidate.Remove(file);
          }

          File.Delete(file);
        }
      }
      catch 
      {
      }
    }

    /// <summary>
    /// Marca para exclusão os jobs dos usuários bloqueados
    /// </summary>
    /// <param name="logMaster"></param>
    /// <returns></returns>
    private void BlockedUsersJobsLog(ref log.LogsManager logMaster)
    {
      // Jobs are kept only when their AccountID is not among the blocked user IDs; the job list is
      // rebuilt rather than edited in place.
      ArrayList ids = GetBlockedUsersLog(ref logMaster);
      List<log.PrintJob> jobs = new List<log.PrintJob>();

      for (int i = 0; i < logMaster.PrintJobs.Count; i++)
      {
        if (!ids.Contains(logMaster.PrintJobs[i].Data.AccountID))
        {
          jobs.Add(logMaster.PrintJobs[i]);
        }
      }

      logMaster.PrintJobs.Clear();
      logMaster.PrintJobs = jobs;
    }

    //Retorna os Users Id's dos usuários a serem removidos
    //Caso os usuários que serão removidos não estiverem no Log serão removidos da lista
    private ArrayList GetBlockedUsersLog(ref log.LogsManager logMaster)
    {
      ArrayList ids = new ArrayList();
      string[] blockedUsers = this._blockedUsers;

      for (int i = 0; i < blockedUsers.Length; i++)
      {
        // There are four pattern forms. A pattern with no asterisk is an exact, trimmed,
        // case-insensitive logon match; "*abc" matches names ending in abc; "abc*" matches names
        // starting with abc; and "ab*cd" matches names starting with ab and ending in cd. Matched
        // users are removed from the log, and their IDs are collected.
        if (blockedUsers[i].IndexOf("*") == -1)
        {
          for (int j = 0; j < logMaster.Users.Count; j++)
          {
            if (logMaster.Users[j].LogonName.Trim().ToLower() == blockedUsers[i].Trim().ToLower())
            {
              ids.Add(logMaster.Users[j].UserID);
              // Removing a user shifts the next user into index j, so j steps back to test that
              // user too.
              logMaster.Users.Remove(logMaster.Users[j]);
              j--;
            }
          }
        }
        else if (blockedUsers[i].IndexOf("*") == 0)
        {
          for (int j = 0; j < logMaster.Users.Count; j++)
          {
            if (logMaster.Users[j].LogonName.Trim().ToLower().EndsWith(blockedUsers[i].Replace("*", "")))
            {
              ids.Add(logMaster.Users[j].UserID);
              logMaster.Users.Remove(logMaster.Users[j]);
              j--;
            }
          }
        }
        else if (blockedUsers[i].IndexOf("*") == blockedUsers[i].Length - 1)
        {
          for (int j = 0; j < logMaster.Users.Count; j++)
          {
            if (logMaster.Users[j].LogonName.Trim().ToLower().StartsWith(blockedUsers[i].Replace("*", "").Trim().ToLower()))
            {
              ids.Add(logMaster.Users[j].UserID);
              logMaster.Users.Remove(logMaster.Users[j]);
              j--;
            }
          }
        }
        else
        {
          string[] Parts = blockedUsers[i].Split("*".ToCharArray());
          for (int j = 0; j < logMaster.Users.Count; j++)
          {
            if (logMaster.Users[j].LogonName.Trim().ToLower().StartsWith(Parts[0]) && logMaster.Users[j].LogonName.Trim().ToLower().EndsWith(Parts[1]))
            {
              ids.Add(logMaster.Users[j].UserID);
              logMaster.Users.Remove(logMaster.Users[j]);
              j--;
            }
          }
        }
      }
      return ids;
    }

    /// <summary>
    /// Always adds one to the count of whole thousands: 0 or 999 jobs give 1, 1000 give 2, and 2500
    /// give 3.
    /// </summary>
    private int GetNumBreaks(int TotalJobs)
    {
      int QuantBreaks = TotalJobs / 1000;

      if (TotalJobs % 1000 >= 0)
      {
        QuantBreaks++;
      }

      return QuantBreaks;
    }

    private void BreakLogs(string filePath, log.LogsManager logMaster)
    {
      int QuantBreaks = GetNumBreaks(logMaster.PrintJobs.Count);

      // A single batch is moved to FilesToSend as it is. If a forced title is set, it is written
      // into every job first.
      if (QuantBreaks <= 1)
      {
        TraceHelper.Write("Não quebra o arquivo " + filePath);
        if (this._forcedTitle.Trim() != string.Empty)
        {
          for (int i = 0; i < logMaster.PrintJobs.Count; i++)
          {
            logMaster.PrintJobs[i].Data.Title = _forcedTitle;
          }
          logMaster.WriteFile();
        }
        CopyNPLFiles(filePath, true);
        MoveFilesToSending(filePath);
      }
      else
      {
        FileInfo fileMaster = new FileInfo(filePath);
        DateTime firstDate = GetHostDate(filePath);
        DateTime fileDate = firstDate;
        // A name without the timestamp in yyyyMMddHHmmss form gets it before its extension, so each
        // batch name below still changes with fileDate.
        string masterName = fileMaster.Name.Contains(firstDate.ToString("yyyyMMddHHmmss")) ? fileMaster.Name : Path.GetFileNameWithoutExtension(fileMaster.Name) + firstDate.ToString("yyyyMMddHHmmss") + fileMaster.Extension;
        string fullPathFileName = this._filesToSendPath + "\\" + fileMaster.Name;

        // Each batch takes the next free name: the stamp moves forward one second, and again while
        // a file with that name exists. With a first stamp ending 120000, the batches end 120001,
        // 120002 and so on.
        for (int i = 0; i < QuantBreaks; i++)
        {
          string accounts = ";";
          fileDate = fileDate.AddSeconds(1);
          fullPathFileName = this._filesToSendPath + "\\" + masterName.Replace(firstDate.ToString("yyyyMMddHHmmss"), fileDate.ToString("yyyyMMddHHmmss"));
          while (File.Exists(fullPathFileName))
          {
            fileDate = fileDate.AddSeconds(1);
            fullPathFileName = this._filesToSendPath + "\\" + masterName.Replace(firstDate.ToString("yyyyMMddHHmmss"), fileDate.ToString("yyyyMMddHHmmss"));
          }
          // Each batch carries the master's header values, key, computer and printer list, but
          // only its own slice of jobs.
          log.LogsManager ml = new log.LogsManager();

          ml.Folder = this._filesToSendPath;
          ml.LogName = masterName.Replace(firstDate.ToString("yyyyMMddHHmmss"), fileDate.ToString("yyyyMMddHHmmss"));
          ml.FileLogInfo = new log.FileLogInfo(ml.LogName);
          ml.EnterpriseKey = logMaster.EnterpriseKey;
          ml.CreateQueues = logMaster.CreateQueues;
          ml.QueuesSync = logMaster.QueuesSync;
          ml.ProductName = logMaster.ProductName;
          ml.ProductVersion = logMaster.ProductVersion;
          ml.IsEmbedded = logMaster.IsEmbedded;
          ml.Computer = logMaster.Computer;
          ml.Printers = logMaster.Printers;

          // Batch i takes jobs 1000*i through 1000*i+999, stopping at the end of the list. With
          // 2500 jobs, batch 2 takes 2000 through 2499.
          for (int j = 0; j < 1000; j++)
          {
            if ((1000 * i) + j >= logMaster.PrintJobs.Count)
            {
              break;
            }

            ml.PrintJobs.Add(logMaster.PrintJobs[(1000 * i) + j]);
            // accounts holds each AccountID once between semicolons, such as ";5;9;", and the
            // search wraps the ID in semicolons so that 5 cannot match inside 15.
            if (accounts.IndexOf(";" + logMaster.PrintJobs[(1000 * i) + j].Data.AccountID.ToString() + ";") == -1)
            {
              accounts = accounts + logMaster.PrintJobs[(1000 * i) + j].Data.AccountID.ToString() + ";";
            }

            if (this._forcedTitle.Trim() != string.Empty)
            {
              ml.PrintJobs[j].Data.Title = _forcedTitle;
            }
          }

          if (accounts.Trim() != string.Empty)
          {
            for (int j = 0; j < ml.PrintJobs.Count; j++)
            {
              int AccountID = ml.PrintJobs[j].Data.AccountID;
              // Each account's user is copied from the master once, because FindUser on the batch
              // prevents duplicates.
              if (accounts.IndexOf(";" + AccountID + ";") > -1 && ml.FindUser(AccountID) == null)
              {
                log.User pUser = logMaster.FindUser(ml.PrintJobs[j].Data.AccountID);
                ml.Users.Add(pUser);
              }
            }
          }

          ml.WriteFile();

          CopyNPLFiles(ml.FullName, true);
          TraceHelper.Write("Escreve o arquivo " + ml.FullName + " com " + ml.PrintJobs.Count.ToString() + " jobs na FilesToSend");
        }

        TraceHelper.Write("Deleta o master original " + logMaster.LogName);
        // Once all batches are written, the master is removed from the work list and deleted from
        // disk.
        this._filesToConsolidate.Remove(logMaster.Folder + @"\" + logMaster.LogName);
        File.Delete(logMaster.Folder + @"\" + logMaster.LogName);
      }
    }

    /// <summary>
    /// Any file with the same name in FilesToSend is replaced, and the source is dropped from the
    /// work list before the move.
    /// </summary>
    private void MoveFilesToSending(string fileName)
    {
      FileInfo fi = new FileInfo(fileName);
      if (File.Exists(this._filesToSendPath + "\\" + fi.Name))
      {
        File.Delete(this._filesToSendPath + "\\" + fi.Name);
      }
      this._filesToConsolidate.Remove(fileName);
      File.Move(fileName, this._filesToSendPath + "\\" + fi.Name);
    }

    private void JoinLogInfo(ref log.LogsManager logMaster, log.LogsManager logSlave)
    {

      //Copia as Impressoras
      for (int i = 0; i < logSlave.Printers.Count; i++)
      {
        // A slave printer is added only when no master printer has the same ID.
        if (!logMaster.Printers.Any(t => logSlave.Printers[i].ID == t.ID))
        {
          //Printers
          logMaster.Printers.Add(logSlave.Printers[i]);
        }
      }

      //Copia os usuários
      for (int i = 0; i < logSlave.Users.Count; i++)
      {
        log.User userMaster;
        //Verifica se o usuário existe no master
        userMaster = logMaster.FindUser(logSlave.Users[i].DomainName, logSlave.Users[i].LogonName);

        //se já existir, altera o userId do trabalho para o userId do usuário existente
        if (userMaster != null)
        {
          if (userMaster.UserID != logSlave.Users[i].UserID)
          {
            int tempUserIdSlave = logSlave.Users[i].UserID;
            List<log.PrintJob> tempPrintJobsSlave = logSlave.PrintJobs;
            List<log.PrintJob> tempPrintJobsMaster = logMaster.PrintJobs;

            AlterUserPrintJobs(ref tempPrintJobsSlave, ref tempPrintJobsMaster, userMaster.UserID, tempUserIdSlave);

            logSlave.PrintJobs = tempPrintJobsSlave;
            logMaster.PrintJobs = tempPrintJobsMaster;
          }
        }
        //Copia o usuário para o master e altera o userId do trabalho.
        else if (logMaster.FindUser(logSlave.Users[i].UserID) != null)
        {
          log.User mUser = new log.User();
          int tempUserIdSlave = logSlave.Users[i].UserID;
          mUser = logSlave.Users[i];
          mUser.UserID = 0;
          logMaster.Users.Add(mUser);

          int tempUserIdMaster = mUser.UserID; //UserID novo
          List<log.PrintJob> tempPrintJobsSlave = logSlave.PrintJobs;
          List<log.PrintJob> tempPrintJobsMaster = logMaster.PrintJobs;

          AlterUserPrintJobs(ref tempPrintJobsSlave, ref tempPrintJobsMaster, tempUserIdMaster, tempUserIdSlave);

          logSlave.PrintJobs = tempPrintJobsSlave;
          logMaster.PrintJobs = tempPrintJobsMaster;
        }
        else
        {
          // Otherwise the user is added with its own ID.
          logMaster.Users.Add(logSlave.Users[i]);
        }

      }

      //Copia os Jobs
      for (int i = 0; i < logSlave.PrintJobs.Count; i++)
      {
        // Jobs already moved by AlterUserPrintJobs carry AccountID -1 and are skipped here, so no
        // job is added twice.
        if (logSlave.PrintJobs[i].Data.AccountID != -1)
        {
          logMaster.PrintJobs.Add(logSlave.PrintJobs[i]);
        }
      }

      // The queue flags end up true if either log had them set.
      if (logMaster.CreateQueues == false && logSlave.CreateQueues == true)
      {
        logMaster.CreateQueues = logSlave.CreateQueues;
      }
      if (logMaster.QueuesSync == false && logSlave.QueuesSync == true)
      {
        logMaster.QueuesSync = logSlave.QueuesSync;
      }
    }

    /// <summary>
    /// For each slave job of oldUserId, sets newUserId, builds a new master job from its
    /// PrintJobLine with the version of a fresh LogsManager and copies DataEx. Only then is the
    /// slave job marked -1, which makes the last loop in JoinLogInfo skip it.
    /// </summary>
    private void AlterUserPrintJobs(ref List<log.PrintJob> pjSlave, ref List<log.PrintJob> pjMaster, int newUserId, int oldUserId)
    {
      log.LogsManager pLog = new log.LogsManager();

      for (int i = 0; i < pjSlave.Count; i++) //Percorre os Jobs do Slave
      {
        if (pjSlave[i].Data.AccountID == Convert.ToInt32(oldUserId)) //Mudar o usuário
        {
          pjSlave[i].Data.AccountID = Convert.ToInt32(newUserId); //Muda o AccountID do Slave
          log.PrintJob newPrintJob = new log.PrintJob(pjSlave[i].Data.PrintJobLine, pLog.Version);
          newPrintJob.DataEx = pjSlave[i].DataEx;
          pjMaster.Add(newPrintJob);
          pjSlave[i].Data.AccountID = -1;
        }
      }
    }

    private void SearchPrintersData(ref log.LogsManager logMaster)
    {
      foreach (log.Printer printer in logMaster.Printers)
      {
        if (printer.PrinterType == log.PrinterTypes.Network)
        {
          // Identity counts as missing when the MAC consists only of f, 0, hyphens and spaces, as
          // in FF-FF-FF-FF-FF-FF, or when the serial is blank.
          if (printer.AddressMAC.ToLower().Replace("f", "").Replace("-", "").Replace("0", "").Replace(" ", "").Length == 0 || printer.DeviceSerialNumber.Replace(" ", "").Length == 0)
          {
            if (printer.AddressName.Length != 0)
            {
              PrinterDevice printerDevice = PrinterDevice.GetPrinterDeviceByAdressName(printer.AddressName);
              if (printerDevice != null && printerDevice.SerialNumber != "")
              {
                // Stored values are copied only when the device has a serial and communicated
                // within the last day.
                if (Convert.ToDateTime(printerDevice.LastComunication) < DateTime.Now.AddDays(-1))
                {
                  continue;
                }
                printer.AddressMAC = printerDevice.MacAddress;
                printer.DeviceSerialNumber = printerDevice.SerialNumber;
              }
            }
          }
        }
      }
    }

    #endregion Métodos de Consolidação

    /// <summary>
    /// Creates Logs, Logs\Historic, Errors and Logs\FilesToSend when they are absent.
    /// </summary>
    private void CreateLogsPath()
    {
      if (!Directory.Exists(this._logsFilePath))
      {
        Directory.CreateDirectory(this._logsFilePath);
      }
      if (!Directory.Exists(this._logsHistoricPath))
      {
        Directory.CreateDirectory(this._logsHistoricPath);
      }
      if (!Directory.Exists(this._logsErrorPath))
      {
        Directory.CreateDirectory(this._logsErrorPath);
      }
      if (!Directory.Exists(this._filesToSendPath))
      {
        Directory.CreateDirectory(this._filesToSendPath);
      }
    }

    /// <summary>
    /// Lists the .npl files waiting in FilesToSend, using the base type's GetFilesFromFolder.
    /// </summary>
    public override List<String> GetArrayFilesToSend()
    {
      return new List<string>(GetFilesFromFolder(this._filesToSendPath, FILE_PATTERN));
    }

  }
}
