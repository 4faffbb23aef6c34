/*
 * Pulls integers out of page content split on a separator, but only when a marker text is present.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
	public class HTMLSplitter : HtmlHelper
	{
		private char _separator;

		public HTMLSplitter(char separator)
		{
			_separator = separator;
		}

		public HTMLSplitter() : this('|') { }

		public HTMLSplitter(string html, bool clear = true) : base(html, clear)
		{
			_separator = '|';
		}

		/// <summary>
		/// Content is lowercased but begin is not, so begin must be lowercase to match. The whole
		/// content is split, not just the text after begin. Example: "X|12||a|3" with begin "x"
		/// gives [12, 3].
		/// </summary>
		public bool GetPassBuffer(string begin, out int[] buffer)
		{
			var htmlTemp = Content.ToLower();

			if (htmlTemp.Contains(begin))
			{
				List<int> res = new List<int>();

				foreach (string num in htmlTemp.Split(_separator))
				{
					if (!string.IsNullOrEmpty(num))
					{
						int n = 0;

						if (int.TryParse(num, out n))
							res.Add(n);
					}
				}

				buffer = res.ToArray();

				return true;
			}
			buffer = null;
			return false;
		}
	}
}
