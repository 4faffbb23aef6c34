/*
 * Builds paper-size counters from two page texts, one holding mono figures and one holding color
 * figures. For each size it searches the text for a keyword with GetAllValuesAtRigthOf and adds
 * ValueBuffer on a match. Each size has its own try block that creates a fresh Counter, fills
 * Mono, fills Color only when the color text is not the empty string, and then sets Total.
 * Counters whose Total is above zero are returned in fixed block order. An exception in one block
 * drops just that counter.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels.LexmarkWebParser
{
	public class CountersWebParser
	{
		/// <summary>
		/// Faz o parser na página da internet, responsável por gerar os contadores assimilados na emissão impressão de páginas.
		/// </summary>
		/// <returns>Lista de contadores</returns>
		public List<Counter> ParseCounters(string specificCountersMono, string specificCountersColor)
		{
			List<Counter> lc = new List<Counter>();

			Counter c;

			// An exception here is swallowed and the later blocks still run. c is reassigned at
			// the start of every block, so no values carry over between sizes.
			try
			{
				c = new Counter(CounterType.SpecificA0);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("a0"))
				{
					// Mono is accumulated with += onto the counter's starting value, so a missing
					// keyword leaves it as constructed.
					c.Mono += parser.ValueBuffer;
				}

				// Only the exact empty string takes the mono-only branch. Any other value, even
				// whitespace, is parsed as a color page.
				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("a0"))
					{
						c.Color += parser.ValueBuffer;
					}

					// Example: a0 reads 120 on the mono page and 30 on the color page, giving Mono
					// 120, Color 30 and Total 150.
					c.Total = c.Mono + c.Color;
				}
				else
				{
					// Color is left untouched on this branch, and Total mirrors Mono.
					c.Total = c.Mono;
				}

				// A size whose Total is 0 is left out, so the length of the list varies from call
				// to call.
				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// A1 repeats the A0 pattern with the keyword "a1". The two pages are searched
				// independently, so a size that appears only on the color page still produces a
				// counter.
				c = new Counter(CounterType.SpecificA1);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("a1"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("a1"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// A2 uses the keyword "a2". Like A0 and A1 it maps to a Specific counter type,
				// whereas A3 onward use plain types.
				c = new Counter(CounterType.SpecificA2);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("a2"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("a2"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// A3 comes from the keyword "a3" and follows the same mono, color and total rules
				// as above.
				c = new Counter(CounterType.A3);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("a3"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("a3"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// A4 comes from the keyword "a4"; a failure while parsing either page skips only
				// this size.
				c = new Counter(CounterType.A4);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("a4"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("a4"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// A5 comes from the keyword "a5". A parse error on the color page also discards
				// the mono value already read for this size, because lc.Add is never reached.
				c = new Counter(CounterType.A5);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("a5"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("a5"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Forms sums two keyword searches per page: "cio 2" then "cio" on the mono page,
				// and "cio2" then "cio" on the color page, all added into the same Mono or Color
				// field.
				c = new Counter(CounterType.Forms);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("cio 2"))
				{
					c.Mono += parser.ValueBuffer;
				}

				// Example: if "cio 2" yields 5 and "cio" yields 7, Mono ends at 12.
				parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("cio"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("cio2"))
					{
						c.Color += parser.ValueBuffer;
					}

					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("cio"))
					{
						c.Color += parser.ValueBuffer;
					}

					// This Total covers all four Forms searches, two per page.
					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Executive comes from the keyword "executivo". The keywords are Portuguese size
				// names, so they have to match the wording of the page text.
				c = new Counter(CounterType.Executive);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("executivo"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("executivo"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Letter comes from the keyword "carta" and is checked on both pages like the
				// other sizes.
				c = new Counter(CounterType.Letter);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("carta"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("carta"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Universal uses the same word as its keyword on both pages.
				c = new Counter(CounterType.Universal);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("universal"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("universal"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Envelope adds two searches per page, "dl" and "envelope", so both labels count
				// toward one Envelope counter. Example: dl 4 and envelope 6 on the mono page give
				// Mono 10.
				c = new Counter(CounterType.Envelope);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("dl"))
				{
					c.Mono += parser.ValueBuffer;
				}

				parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("envelope"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("dl"))
					{
						c.Color += parser.ValueBuffer;
					}

					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("envelope"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// BookOriginal comes from the keyword "bookoriginal", written as one word with no
				// space.
				c = new Counter(CounterType.BookOriginal);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("bookoriginal"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("bookoriginal"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Hagaki comes from the keyword "hagaki" on both pages.
				c = new Counter(CounterType.Hagaki);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("hagaki"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("hagaki"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Custom comes from the keyword "custom" on both pages.
				c = new Counter(CounterType.Custom);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("custom"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("custom"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// The _11x17 counter uses the literal "11x17" as its keyword.
				c = new Counter(CounterType._11x17);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("11x17"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("11x17"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// Ofi is filled from the keyword "b0". From here on, each counter is fed by a
				// b-series keyword whatever its type name.
				c = new Counter(CounterType.Ofi);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("b0"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("b0"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// B1 comes from the keyword "b1" and goes through the same zero-total filter.
				c = new Counter(CounterType.B1);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("b1"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("b1"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// _16K is filled from the keyword "b2".
				c = new Counter(CounterType._16K);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("b2"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("b2"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// _5x7Inches is filled from the keyword "b3".
				c = new Counter(CounterType._5x7Inches);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("b3"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("b3"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// A6 is filled from the keyword "b4", not from an a-series keyword.
				c = new Counter(CounterType.A6);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("b4"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("b4"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			try
			{
				// B5, from the keyword "b5", is the last block.
				c = new Counter(CounterType.B5);

				HtmlParser parser = new HtmlParser(specificCountersMono, false);

				if (parser.GetAllValuesAtRigthOf("b5"))
				{
					c.Mono += parser.ValueBuffer;
				}

				if (specificCountersColor != "")
				{
					parser = new HtmlParser(specificCountersColor, false);

					if (parser.GetAllValuesAtRigthOf("b5"))
					{
						c.Color += parser.ValueBuffer;
					}

					c.Total = c.Mono + c.Color;
				}
				else
				{
					c.Total = c.Mono;
				}

				if (c.Total > 0)
					lc.Add(c);
			}
			catch
			{
			}

			// The list may be empty when every size totals zero or every block throws, but it is
			// never null.
			return lc;
		}
	}
}
