// Stand-in for Nancy 2.x: Url, the parts of a request address.
using System;
using System.Text;

namespace Nancy
{
    public sealed class Url
    {
        private string _basePath;

        private string _query;

        public Url()
        {
            Scheme = "http";
            HostName = string.Empty;
            BasePath = string.Empty;
            Path = string.Empty;
            Query = string.Empty;
        }

        public Url(string url)
        {
            var uri = new Uri(url);
            Scheme = uri.Scheme;
            HostName = uri.Host;
            Port = uri.IsDefaultPort ? (int?)null : uri.Port;
            BasePath = string.Empty;
            Path = Uri.UnescapeDataString(uri.AbsolutePath);
            Query = uri.Query;
            Fragment = uri.Fragment;
        }

        public string Scheme { get; set; }

        public string HostName { get; set; }

        public int? Port { get; set; }

        /// <summary>
        /// The path the application is served under, without a trailing slash.
        /// </summary>
        public string BasePath
        {
            get { return _basePath; }
            set { _basePath = string.IsNullOrWhiteSpace(value) ? string.Empty : value.TrimEnd('/'); }
        }

        /// <summary>
        /// The decoded path below <see cref="BasePath"/>.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// The query string, with its leading '?' when there is one.
        /// </summary>
        public string Query
        {
            get { return _query; }
            set { _query = string.IsNullOrEmpty(value) ? string.Empty : (value.StartsWith("?") ? value : "?" + value); }
        }

        public string Fragment { get; set; }

        public bool IsSecure
        {
            get { return "https".Equals(Scheme, StringComparison.OrdinalIgnoreCase); }
        }

        public string SiteBase
        {
            get { return Scheme + "://" + HostName + (Port.HasValue ? ":" + Port.Value : string.Empty); }
        }

        public override string ToString()
        {
            var text = new StringBuilder(SiteBase).Append(BasePath).Append(Path).Append(Query);
            if (!string.IsNullOrEmpty(Fragment))
                text.Append(Fragment.StartsWith("#") ? Fragment : "#" + Fragment);
            return text.ToString();
        }

        public static implicit operator string(Url url)
        {
            return url == null ? null : url.ToString();
        }

        public static implicit operator Uri(Url url)
        {
            return url == null ? null : new Uri(url.ToString(), UriKind.Absolute);
        }

        public static implicit operator Url(string url)
        {
            return url == null ? null : new Url(url);
        }
    }
}
