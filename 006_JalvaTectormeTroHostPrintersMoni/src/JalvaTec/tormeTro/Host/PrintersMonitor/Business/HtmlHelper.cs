/*
 * Downloads a page and normalizes its HTML into a compact text form, then reads integers that
 * follow marker strings. ClearAll lowercases Content and strips whitespace, non-breaking-space
 * entities and tags. The readers therefore normalize their marker the same way before searching.
 * Download and DownloadAsync fill Content and clear it by default. The GetValue methods and
 * GetAllValuesAtRigthOf report success as a bool and leave the number in ValueBuffer.
 * CountOccurrencys returns its count directly. The static helpers adjust a framework setting
 * through reflection and build a language cookie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Configuration;
using System.Reflection;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    [Serializable]
    public class HtmlHelper : ICloneable, IEquatable<HtmlHelper>, IEquatable<string>
    {
        #region Properties

        /// <summary>
        /// Html a ser Analisado
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Valor calculado por alguns métodos
        /// </summary>
        public int ValueBuffer { get; private set; }
        #endregion

        #region Constructor
        public HtmlHelper()
        {
            Content = String.Empty;
        }

        /// <summary>
        /// Because clear defaults to true and ClearAll throws on null or empty input, new
        /// HtmlHelper("") throws unless clear is false.
        /// </summary>
        public HtmlHelper(string html, bool clear = true)
        {
            Content = html;
            if (clear)
                ClearAll();
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Permite a leitura de respostas HTTP com cabeçalhos malformados.
        /// Fonte: https://stackoverflow.com/a/17347200
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetAllowUnsafeHeaderParsing(bool value)
        {
            // Uses reflection on the assembly that holds SettingsSection to reach the internal
            // SettingsSectionInternal type. It takes the instance from the static Section property
            // and sets its private useUnsafeHeaderParsing field. Any step that is not found
            // returns false without changing anything.
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(SettingsSection));
            if (aNetAssembly != null)
            {
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (aSettingsType != null)
                {
                    object anInstance = aSettingsType.InvokeMember("Section",
                      BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });
                    if (anInstance != null)
                    {
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (aUseUnsafeHeaderParsing != null)
                        {

                            aUseUnsafeHeaderParsing.SetValue(anInstance, value);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Permite capturar o Html de uma página
        /// </summary>
        /// <param name="address"></param>
        /// <param name="clear"></param>
        /// <param name="cookies"></param>
        /// <returns></returns>
        public bool Download(Uri address, bool clear = true, params Cookie[] cookies)
        {
            // Abre a página com a url
            WebClient client = new WebClient();

            // The header is built only when cookies are passed, in the form "Cookie: a=1;b=2;".
            if (cookies.Length > 0)
            {
                StringBuilder str = new StringBuilder("Cookie: ");
                foreach (var a in cookies)
                {
                    str.Append(a.ToString());
                    str.Append(";");
                }

                // Headers.Add with a single string expects the "name: value" form built above.
                client.Headers.Add(str.ToString());
            }

            try
            {
                // A failed download leaves Content as it was. An empty page is stored and then
                // makes ClearAll throw, so the call returns false with Content set to the empty
                // text.
                Content = client.DownloadString(address);
                if (clear)
                    ClearAll();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Permite capturar o Html de uma página
        /// </summary>
        /// <param name="address"></param>
        /// <param name="clear"></param>
        /// <param name="cookies"></param>
        /// <returns></returns>
        public bool Download(string address, bool clear = true, params Cookie[] cookies)
        {
            // The Uri is built before the overload's try block, so a malformed address throws
            // UriFormatException instead of returning false.
            return Download(new Uri(address), clear, cookies);
        }

        /// <summary>
        /// Permite capturar o Html de uma página
        /// </summary>
        /// <param name="address"></param>
        /// <param name="callback"></param>
        /// <param name="clear"></param>
        /// <param name="cookies"></param>
        public void DownloadAsync(Uri address, Action<HtmlHelper> callback, bool clear = true, params Cookie[] cookies)
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += delegate (object sender, DownloadStringCompletedEventArgs e)
            {
                // On error or cancellation Content becomes empty. The callback runs in both cases,
                // so it should check Content.
                if (e.Error == null && !e.Cancelled)
                {
                    Content = e.Result;
                    if (clear)
                        ClearAll();
                }
                else
                    Content = String.Empty;
                callback(this);
            };

            // Unlike the synchronous Download, this header is added even with no cookies and then
            // carries only the "Cookie: " prefix.
            StringBuilder str = new StringBuilder("Cookie: ");
            foreach (var a in cookies)
            {
                str.Append(a.ToString());
                str.Append(";");
            }
            
            client.Headers.Add(str.ToString());

            client.DownloadStringAsync(address);
        }

        /// <summary>
        /// Permite capturar o Html de uma página
        /// </summary>
        /// <param name="address"></param>
        /// <param name="callback"></param>
        /// <param name="clear"></param>
        /// <param name="cookies"></param>
        public void DownloadAsync(string address, Action<HtmlHelper> callback, bool clear = true, params Cookie[] cookies)
        {
            DownloadAsync(new Uri(address), callback, clear, cookies);
        }


        /// <summary>
        /// Remove tags, comandos e caracteres desnecessários
        /// </summary>
        public void RemoveTags()
        {
            if (String.IsNullOrEmpty(Content))
                throw new NullReferenceException("Content is not set");
            int iNumSpaces = 0;

            // At each '<' it counts up to the next '>' and removes that span, then steps i back to
            // recheck the same index. For "a<b>c" the span at index 1 has length 3 and the result
            // is "ac". An unclosed '<' is removed through the end by the Math.Min bound.
            for (int i = 0; i < Content.Length; i++)
            {
                if (Content[i].Equals('<'))
                {
                    while ((iNumSpaces + i < Content.Length) && (!Content[i + iNumSpaces].Equals('>')))
                        iNumSpaces++;
                    Content = Content.Remove(i, Math.Min(iNumSpaces + 1, Content.Length - i));
                    iNumSpaces = 0;
                    i--;
                }
            }
        }

        /// <summary>
        /// Remove Espaços, quebras de linha 
        /// entre tags
        /// </summary>
        public virtual void ClearAll()
        {
            if (String.IsNullOrEmpty(Content))
                throw new NullReferenceException("Content is not set");

            // Lowercasing and stripping spaces come before tag removal, so "Total Pages: 12" ends
            // up as "totalpages:12". This is why every reader lowercases its marker and removes
            // its spaces.
            Content = Content.ToLower();

            foreach (string c in new string[] { " ", "&nbsp;", "\n", "\r", "\t" })
            {
                Content = Content.Replace(c, String.Empty);
            }
            RemoveTags();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Lê o primeiro inteiro após um dado ponto e o guarda em ValueBuffer
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool GetValueAtRigthOf(string content, string point, Func<string, string> preProcess = null)
        {
            // Only the marker is normalized here, so content that has not gone through ClearAll
            // must already match the normalized marker.
            point = point.ToLower().Replace(" ", String.Empty);

            if (String.IsNullOrEmpty(content))
                throw new NullReferenceException("Content is not set");

            if (content.Contains(point))
            {
                content = content.Substring(content.IndexOf(point) + point.Length);
                int iNumStart = -1;
                // Finds the first digit anywhere after the marker and skips all other characters.
                // For "pages:abc12x" and marker "pages:" the start is 3 and the run is 2, giving
                // 12.
                for (int i = 0; i < content.Length; i++)
                {
                    if (Char.IsDigit(content[i]))
                    {
                        iNumStart = i;
                        break;
                    }
                }

                if (iNumStart >= 0)
                {
                    int iNumSize = 0;

                    while ((iNumSize + iNumStart < content.Length) && Char.IsDigit(content[iNumSize + iNumStart]))
                        iNumSize++;

                    content = content.Substring(iNumStart, iNumSize);
                    // preProcess receives only the digit run and may rewrite it before parsing.
                    if (preProcess != null)
                        content = preProcess(content);
                    // A digit run too long for int, such as eleven digits, fails TryParse. The
                    // method then returns false and ValueBuffer keeps its old value.
                    if (int.TryParse(content, out iNumStart))
                    {
                        ValueBuffer = iNumStart;
                        return true;
                    }


                }
            }

            return false;
        }

        /// <summary>
        /// Lê o primeiro inteiro após a última ocorrência de um dado ponto e o guarda em ValueBuffer
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool GetValueAtRigthOfLastIndex(string content, string point, Func<string, string> preProcess = null)
        {
            point = point.ToLower().Replace(" ", String.Empty);

            if (String.IsNullOrEmpty(content))
                throw new NullReferenceException("Content is not set");

            if (content.Contains(point))
            {
                // Same as GetValueAtRigthOf, except that reading starts after the last occurrence
                // of the marker.
                content = content.Substring(content.LastIndexOf(point) + point.Length);
                int iNumStart = -1;
                for (int i = 0; i < content.Length; i++)
                {
                    if (Char.IsDigit(content[i]))
                    {
                        iNumStart = i;
                        break;
                    }
                }

                if (iNumStart >= 0)
                {
                    int iNumSize = 0;

                    while ((iNumSize + iNumStart < content.Length) && Char.IsDigit(content[iNumSize + iNumStart]))
                        iNumSize++;

                    content = content.Substring(iNumStart, iNumSize);
                    if (preProcess != null)
                        content = preProcess(content);
                    if (int.TryParse(content, out iNumStart))
                    {
                        ValueBuffer = iNumStart;
                        return true;
                    }


                }
            }

            return false;
        }

        /// <summary>
        /// Conta a ocorrência de um ponto dentro do Content
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="occurrency"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int? CountOccurrencys(string reference, string occurrency, string end)
        {
            // Content is lowercased here but spaces are not removed, unlike the point readers.
            string reference1 = Content.ToLower();
            reference = reference.ToLower();
            occurrency = occurrency.ToLower();
            end = end.ToLower();

            if (string.IsNullOrEmpty(reference1))
                throw new NullReferenceException("Content is not set");

            if (reference1.Contains(reference) && reference1.Contains(end))
            {
                // The text is cut to start at the first reference and end at the first end marker
                // after it. With "<tr>x</tr><tr>y</tr></table>", reference "<tr>" and end
                // "</table>", counting "<tr>" gives 2.
                reference1 = reference1.Remove(0, reference1.IndexOf(reference));
                int iEnd = reference1.IndexOf(end);
                // Returns null when end occurs only before reference.
                if (iEnd < 0)
                    return null;
                reference1 = reference1.Remove(iEnd);

                int iOcurrencyCounter = 0;
                while (reference1.Contains(occurrency))
                {
                    iOcurrencyCounter++;
                    // Removal runs through each match, so matches do not overlap: "aaa" counted
                    // for "aa" gives 1.
                    reference1 = reference1.Remove(0, reference1.IndexOf(occurrency) + occurrency.Length);
                }

                return iOcurrencyCounter;
            }

            return null;

        }

        public bool GetValueAtRigthOfLastIndex(string point)
        {
            string content = Content;
            return GetValueAtRigthOfLastIndex(content, point);
        }

        public bool GetValueAtRigthOf(string point)
        {
            string content = Content;
            return GetValueAtRigthOf(content, point);
        }

        /// <summary>
        /// Reads the first integer after every occurrence of point and keeps their sum in
        /// ValueBuffer. For example, "a0 12 ... a0 3" gives 15. False when no occurrence is
        /// followed by a number.
        /// </summary>
        public bool GetAllValuesAtRigthOf(string point)
        {
            string content = Content;
            string search = point.ToLower().Replace(" ", String.Empty);
            int sum = 0;
            bool found = false;

            if (String.IsNullOrEmpty(content))
                throw new NullReferenceException("Content is not set");

            int index = content.IndexOf(search);
            while (index >= 0)
            {
                // Each occurrence reads the first digit run after it, even when another occurrence
                // comes first. So "p:xp:5" reads 5 twice and sums to 10.
                if (GetValueAtRigthOf(content.Substring(index), search))
                {
                    sum += ValueBuffer;
                    found = true;
                }
                // The search resumes past the whole marker, so overlapping occurrences are
                // skipped.
                index = content.IndexOf(search, index + search.Length);
            }

            // ValueBuffer is always overwritten and is 0 when no occurrence had a number.
            ValueBuffer = sum;
            return found;
        }

        public bool GetValueAtRigthOf(string point, Func<string, string> preProcessMessage)
        {
            string content = Content;
            return GetValueAtRigthOf(content, point, preProcessMessage);
        }

        public bool GetValueAtRigthOf(string point, IStringWalker walker, Func<string, string> preProcess = null)
        {
            string content = Content;
            // When the walker accepts the content, reading starts at the index it returns.
            // Otherwise the method returns false without touching ValueBuffer.
            if (walker.Compatible(content))
            {
                int iPosition = walker.GetPosition(content);
                content = content.Substring(iPosition);
                return GetValueAtRigthOf(content, point, preProcess);
            }
            return false;
        }


        #endregion

        #region Interfaces Methods

        public object Clone()
        {
            // Non-empty Content goes through ClearAll again, so a clone of raw downloaded HTML
            // comes back cleaned. Empty Content skips ClearAll, which would throw.
            return new HtmlHelper(Content, !String.IsNullOrEmpty(Content));

        }

        public bool Equals(HtmlHelper other)
        {
            // Throws when other's Content is null or empty. The comparison is case-sensitive and
            // ordinal.
            if (String.IsNullOrEmpty(other.Content))
                throw new NullReferenceException("other.Content must be set");
            return Content.Equals(other.Content);
        }


        public bool Equals(string other)
        {
            // Throws for a null or empty argument instead of returning false.
            if (String.IsNullOrEmpty(other))
                throw new NullReferenceException("other cannot be empty or null");
            return Content.Equals(other);
        }

        public override string ToString()
        {
            return Content;
        }
        #endregion

        /// <summary>
        /// Cria o cookie necessário para consulta de informações com a linguagem correta para Lexmark
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static Cookie CreateLangCookie(DeviceStatistics.Manufacturers.LexmarkModels.LexmarkLangbar lang)
        {
            // The cookie value is the enum member's integer, so renumbering the enum changes what
            // is sent.
            return new Cookie("lexlang", ((int)lang).ToString());
        }

    }
}
