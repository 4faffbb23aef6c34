using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events
{
    public class EventsMonitorHelper
    {

        public static void WriteEventViewer(string Message, EventLogEntryType eType)
        {
            TraceHelper.WriteInEventVwr(Message, eType);
        }

        /// <summary>
        /// Tracing is on only when the registry Debug value parses as true. Any read or parse error
        /// leaves it off.
        /// </summary>
        private static void WriteTrace(string fileName, string msg)
        {
            bool activeDebug = false;
            string folder = string.Empty;
            try
            {
                //Duplo sistema, para não afetar as configurações atuais
                activeDebug = Convert.ToBoolean(Registry.Read(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\tormeTro\Host\Plugins\JalvaTec n-Host n-GPClient (plugin)", "Debug", "").ToString());

                folder = Registry.Read(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\", "WorkFolder", "").ToString() + @"\JalvaTec\n-Billing\GPClient\Traces";
            }
            catch
            {
                //Nada
            }

            // Any write failure is ignored, so tracing never throws to the caller.
            if (activeDebug)
            {
                try
                {
                    //Gerar Nome do arquivo
                    String logFileName = GenerateFileName(fileName);

                    //Preparar Mensagem
                    String preparedMessage = PrepareteMessage(msg);

                    //Se não existe a pasta, cria
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    //Escreve a msg no arquivo
                    StreamWriter sw = new StreamWriter(folder + @"\" + logFileName, true);
                    sw.WriteLine(preparedMessage);
                    sw.Close();
                }
                catch
                {
                    //Do nothing
                }
            }
        }

        /// <summary>
        /// Preparar a mensagem para ser escrita no logFile
        /// </summary>
        /// <example>2008-04-01 14;43:10  - Error copying file</example>
        /// <param name="msg">Mensagem que será escrita no logFile</param>
        /// <returns></returns>
        private static string PrepareteMessage(string msg)
        {
            StringBuilder sb = new StringBuilder();
            // The format gives, for example, "01/04/2008 14:43:10:123 :: msg". The " :: "
            // separator is part of the format string itself.
            sb.Append(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:fff" + " :: ")).Append(msg);
            return sb.ToString();
        }

        /// <summary>
        /// Busca o nome do arquivo onde será escrito o logFile
        /// </summary>
        /// <param name="methodName">Nome do método que está sendo executado</param>
        /// <returns></returns>
        private static string GenerateFileName(string methodName)
        {
            StringBuilder sb = new StringBuilder();
            // "yyy" gives a year of at least three digits, so 2008 prints as 2008. The hour in the
            // name opens a new file each hour, for example "2008-04-01 14 name.txt".
            sb.Append(DateTime.Now.ToString("yyy-MM-dd HH "));
            sb.Append(methodName).Append(".txt");
            return sb.ToString();
        }

        /// <summary>
        /// Método responsável por criar diretórios
        /// </summary>
        /// <param name="path">String contendo o caminho</param>
        public static void CreateDirectories(string path)
        {
            //Preparar para poder criar pastas
            string[] folders = path.Split("\\".ToCharArray());
            string folderpath = "";

            //Percorrer as pasta requeridas, criando caso não exista
            foreach (string folder in folders)
            {
                // The path is rebuilt one segment at a time with a trailing backslash, and each
                // missing level is created. Consecutive backslashes yield empty segments that add
                // an extra separator.
                folderpath = folderpath + folder + "\\";

                if (!System.IO.Directory.Exists(folderpath))
                {
                    System.IO.Directory.CreateDirectory(folderpath);
                }
            }
        }
    }
}
