// Stand-in for Serilog.Sinks.Http (8.x): the durable, file-size-rolled HTTP sink.
//
// Buffer: every event is written as one line of JSON (Serilog's JsonFormatter with the rendered
// message) to "<bufferBaseFileName>-NNNNNN.txt"; a new file is started when the next line would
// take the current one past the size limit, and the oldest files beyond 31 are deleted.
// "<bufferBaseFileName>.bookmark" holds "<byte position>:::<buffer file path>" of the first event
// not yet accepted by the server.
// Shipping: every 2 seconds (doubling after each failure, up to 10 minutes) up to 1000 complete
// lines from the bookmark are posted as one JSON array, "[event,event,...]", UTF-8. A 2xx answer
// moves the bookmark past them; a fully sent file that is no longer written to is deleted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Serilog.Core;
using Serilog.Debugging;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Json;

namespace Serilog.Sinks.Http.Private
{
    /// <summary>
    /// Emit turns each event into one JSON line and appends it under _writeSync, which also guards
    /// listing and deleting buffer files. A one-shot Timer runs OnTick, which calls Ship and then
    /// re-arms itself under _shipSync unless Dispose has set _disposed. Ship loops, reading the
    /// bookmark, posting a batch and moving the bookmark forward. A bookmark naming a vanished file
    /// resumes at the next later file name, at position 0. The delay is Period shifted left by the
    /// failure count, capped at 16 shifts and at MaximumBackoff: 16 s after three failures, and 10
    /// minutes from the ninth (2 s × 512 = 1024 s &gt; 600 s).
    /// </summary>
    internal sealed class DurableHttpSink : ILogEventSink, IDisposable
    {
        internal const long DefaultBufferFileSizeLimitBytes = 1024L * 1024 * 1024;
        private const int RetainedBufferFileCountLimit = 31;
        private const int LogEventsInBatchLimit = 1000;
        private static readonly TimeSpan Period = TimeSpan.FromSeconds(2);
        private static readonly TimeSpan MaximumBackoff = TimeSpan.FromMinutes(10);
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly string _requestUri;
        private readonly string _bufferBaseFileName;
        private readonly long? _bufferFileSizeLimitBytes;
        private readonly IHttpClient _httpClient;
        private readonly ITextFormatter _formatter = new JsonFormatter(renderMessage: true);
        private readonly object _writeSync = new object();
        private readonly object _shipSync = new object();
        private readonly Timer _timer;
        private readonly string _bookmarkFile;
        private readonly Regex _bufferFilePattern;
        private int _failures;
        private bool _disposed;

        internal DurableHttpSink(string requestUri, string bufferBaseFileName, long? bufferFileSizeLimitBytes, IHttpClient httpClient)
        {
            _requestUri = requestUri;
            _bufferBaseFileName = Path.GetFullPath(bufferBaseFileName);
            _bufferFileSizeLimitBytes = bufferFileSizeLimitBytes;
            _httpClient = httpClient;
            _bookmarkFile = _bufferBaseFileName + ".bookmark";
            _bufferFilePattern = new Regex("^" + Regex.Escape(Path.GetFileName(_bufferBaseFileName)) + @"-(\d{6})\.txt$");

            string directory = Path.GetDirectoryName(_bufferBaseFileName);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            _timer = new Timer(state => OnTick(), null, Period, Timeout.InfiniteTimeSpan);
        }

        public void Emit(LogEvent logEvent)
        {
            if (logEvent == null)
                throw new ArgumentNullException("logEvent");

            StringWriter line = new StringWriter(CultureInfo.InvariantCulture);
            _formatter.Format(logEvent, line);
            // JsonFormatter ends each event with a new line; one event is one line.
            byte[] bytes = Utf8.GetBytes(line.ToString().TrimEnd('\r', '\n') + "\n");

            lock (_writeSync)
            {
                List<string> files = GetBufferFiles();
                string current = files.Count > 0 ? files[files.Count - 1] : BufferFile(1);
                long length = File.Exists(current) ? new FileInfo(current).Length : 0;
                if (_bufferFileSizeLimitBytes.HasValue && length > 0 && length + bytes.Length > _bufferFileSizeLimitBytes.Value)
                {
                    current = BufferFile(SequenceOf(current) + 1);
                    files.Add(current);
                }
                if (_bufferFileSizeLimitBytes.HasValue && bytes.Length > _bufferFileSizeLimitBytes.Value)
                {
                    SelfLog.WriteLine("Log event of {0} bytes is larger than the buffer file size limit and is dropped", bytes.Length);
                    return;
                }

                using (FileStream stream = new FileStream(current, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    stream.Write(bytes, 0, bytes.Length);

                if (files.Count == 0)
                    files.Add(current);
                while (files.Count > RetainedBufferFileCountLimit)
                {
                    TryDelete(files[0]);
                    files.RemoveAt(0);
                }
            }
        }

        private void OnTick()
        {
            bool sent = false;
            try
            {
                sent = Ship();
            }
            catch (Exception e)
            {
                SelfLog.WriteLine("Exception while emitting periodic batch from {0}: {1}", this, e);
            }

            lock (_shipSync)
            {
                if (_disposed)
                    return;
                _failures = sent ? 0 : Math.Min(_failures + 1, 16);
                TimeSpan due = TimeSpan.FromTicks(Math.Min(MaximumBackoff.Ticks, Period.Ticks << _failures));
                _timer.Change(due, Timeout.InfiniteTimeSpan);
            }
        }

        // Sends every complete batch that is waiting; false when the server refused one or could
        // not be reached.
        private bool Ship()
        {
            while (true)
            {
                string file;
                long position;
                ReadBookmark(out file, out position);

                List<string> files;
                lock (_writeSync)
                    files = GetBufferFiles();
                if (files.Count == 0)
                    return true;
                string bookmarked = file;
                long bookmarkedPosition = position;
                if (file == null || !files.Contains(file, StringComparer.Ordinal))
                {
                    // Start at the oldest file, or after a file deleted for the retention limit.
                    file = file == null
                        ? files[0]
                        : files.FirstOrDefault(f => string.CompareOrdinal(f, bookmarked) > 0) ?? files[files.Count - 1];
                    position = 0;
                }

                long next;
                List<string> events = ReadEvents(file, position, out next);
                if (events.Count == 0)
                {
                    int index = files.IndexOf(file);
                    if (index == files.Count - 1)
                    {
                        if (file != bookmarked || position != bookmarkedPosition)
                            WriteBookmark(file, position);
                        return true;
                    }
                    // Fully sent and no longer written to: go on with the next file.
                    WriteBookmark(files[index + 1], 0);
                    lock (_writeSync)
                        TryDelete(file);
                    continue;
                }

                byte[] body = Utf8.GetBytes("[" + string.Join(",", events) + "]");
                using (MemoryStream content = new MemoryStream(body))
                using (HttpResponseMessage response = _httpClient.PostAsync(_requestUri, content).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        SelfLog.WriteLine("Received failed result {0} when posting events to {1}", response.StatusCode, _requestUri);
                        return false;
                    }
                }
                WriteBookmark(file, next);
            }
        }

        private static List<string> ReadEvents(string file, long position, out long next)
        {
            List<string> events = new List<string>();
            next = position;
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (position > stream.Length)
                    position = next = 0;
                stream.Seek(position, SeekOrigin.Begin);
                List<byte> line = new List<byte>();
                int b;
                while (events.Count < LogEventsInBatchLimit && (b = stream.ReadByte()) != -1)
                {
                    if (b != '\n')
                    {
                        line.Add((byte)b);
                        continue;
                    }
                    // Only complete lines are sent; a line still being written waits for the next tick.
                    next += line.Count + 1;
                    string text = Utf8.GetString(line.ToArray()).Trim();
                    if (text.Length > 0)
                        events.Add(text);
                    line.Clear();
                }
            }
            return events;
        }

        private void ReadBookmark(out string file, out long position)
        {
            file = null;
            position = 0;
            if (!File.Exists(_bookmarkFile))
                return;
            string text = File.ReadAllText(_bookmarkFile, Utf8).Trim();
            int separator = text.IndexOf(":::", StringComparison.Ordinal);
            long value;
            if (separator > 0 && long.TryParse(text.Substring(0, separator), NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                position = value;
                file = text.Substring(separator + 3);
            }
        }

        private void WriteBookmark(string file, long position)
        {
            File.WriteAllText(_bookmarkFile, position.ToString(CultureInfo.InvariantCulture) + ":::" + file, Utf8);
        }

        private List<string> GetBufferFiles()
        {
            string directory = Path.GetDirectoryName(_bufferBaseFileName);
            if (!Directory.Exists(directory))
                return new List<string>();
            return Directory.GetFiles(directory)
                .Where(f => _bufferFilePattern.IsMatch(Path.GetFileName(f)))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToList();
        }

        private string BufferFile(int sequence)
        {
            return _bufferBaseFileName + "-" + sequence.ToString("D6", CultureInfo.InvariantCulture) + ".txt";
        }

        private int SequenceOf(string file)
        {
            return int.Parse(_bufferFilePattern.Match(Path.GetFileName(file)).Groups[1].Value, CultureInfo.InvariantCulture);
        }

        private static void TryDelete(string file)
        {
            try
            {
                File.Delete(file);
            }
            catch (IOException e)
            {
                SelfLog.WriteLine("Buffer file {0} could not be deleted: {1}", file, e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                SelfLog.WriteLine("Buffer file {0} could not be deleted: {1}", file, e.Message);
            }
        }

        public void Dispose()
        {
            lock (_shipSync)
            {
                if (_disposed)
                    return;
                _disposed = true;
            }
            using (ManualResetEvent stopped = new ManualResetEvent(false))
            {
                // Waits for a batch that is being sent; what is left stays buffered for the next start.
                if (_timer.Dispose(stopped))
                    stopped.WaitOne(TimeSpan.FromSeconds(30));
            }
            _httpClient.Dispose();
        }
    }
}
