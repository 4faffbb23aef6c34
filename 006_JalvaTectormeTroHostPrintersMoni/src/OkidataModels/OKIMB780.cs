/*
 * Reads page counters from a printer's Portuguese-language device-statistics web page and stores
 * them on the PrinterDevice this object was built for. LoadCountersList fetches the page in one of
 * two ways. With no user name configured it makes a plain HTTP request; otherwise it logs in over
 * a raw TCP socket with DoAuth and SendPacket. It then hands the HTML to the parser, which cuts
 * the page into sections by fixed label text and fills one Counter per category. Each counter is
 * parsed inside its own try block, so a missing or changed row drops only that counter.
 */
using JalvaTec.Core.Net;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
  /// <summary>
  /// Counter reader for one printer; the device is captured in the constructor and used by every
  /// later call.
  /// </summary>
  public class OKIMB780 : OkidataStatistics
  {
    /// <summary>
    /// Full address of the statistics page, fixed at construction; only the unauthenticated path
    /// uses it, while DoAuth writes the same path into its own request line.
    /// </summary>
    private string _urlDeviceStatistics;

    public OKIMB780(PrinterDevice printerDevice)
    {
      this._printerDevice = printerDevice;
      // Built from IpAddressResolved once, so a later change to that address on the device is not
      // reflected here.
      this._urlDeviceStatistics = "http://" + printerDevice.IpAddressResolved + "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";
    }

    public override void LoadSuppliesList()
    {
      base.LoadSuppliesList();
    }

    public override void LoadCountersList()
    {
      string str = "";
      // A non-empty user name only chooses the login path; DoAuth sends just the password and
      // never the user name.
      if (this._printerDevice.HttpCredential.UserName != "")
         str = this.DoAuth(this._printerDevice.IpAddressResolved);
      else
         str = new HttpInspector(this._urlDeviceStatistics).RequestHTML();
      // Replaces the device's whole counter list on each call. Errors raised while fetching are
      // not caught here and reach the caller, as are errors from the parser's first table lookup.
      this._printerDevice.CountersList = this.GetCountersListHtmlParserInPortuguese(str);
    }

    /// <summary>
    /// Builds the counter list by plain string searches on fixed labels and cell markup, each value
    /// sitting in the cell after its label. Every category is parsed in its own try block, so a
    /// failed search or a non-numeric value skips just that category. Most categories are added
    /// only when their total is positive. A3, Ofício, Executive and Letter are added whenever their
    /// rows parse, and so is Scan.
    /// </summary>
    private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
    {
      List<Counter> list = new List<Counter>();
      // These lookups are outside any try. If the marker is absent, IndexOf returns -1, and the
      // next IndexOf with that start index throws, so the method fails rather than returning an
      // empty list.
      int index1 = html.IndexOf("ontagem lados de");
      int num1 = html.IndexOf("</TABLE>", index1);
      // str1 runs from the marker to the end of its table; every category except duplex and scan
      // is searched only inside this slice.
      string str1 = html.Substring(index1, num1 - index1);
      try
      {
        // The search text ends with a space but the offset uses the length without it, so the
        // slice begins on that space; Replace then strips it and any other spaces before
        // conversion.
        int index2 = str1.IndexOf("Lados selecionados</p></td><td><p> ") + "Lados selecionados</p></td><td><p>".Length;
        int num2 = str1.IndexOf("</p></td>", index2);
        string s = str1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter(CounterType.Sheets);
        // Convert.ToInt32 throws on text that is not a plain integer, which the empty catch turns
        // into a skipped Sheets counter.
        counter.Total = Convert.ToInt32(s);
        if (counter.Total > 0)
          list.Add(counter);
      }
      catch
      {
      }
      try
      {
        int index2 = str1.IndexOf("<b>Imprimir</b></p></td><td><p>");
        // Adding 60 stretches the slice past the start of the 21-character Total label, leaving 39
        // characters for the total's value and its closing tags inside str2.
        int num2 = str1.IndexOf("Total</p></td><td><p>", index2) + 60;
        string str2 = str1.Substring(index2, num2 - index2);
        // Only the prefix is searched, then the offset skips the 29 characters of the full mono
        // label plus its cell tags; Replace removes spaces and any stray '>' left at the start of
        // the slice.
        int index3 = str2.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
        int num3 = str2.IndexOf("</p></td>", index3);
        string s1 = str2.Substring(index3, num3 - index3).Replace(" ", "").Replace(">", "");
        int index4 = str2.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
        int num4 = str2.IndexOf("</p></td>", index4);
        string s2 = str2.Substring(index4, num4 - index4).Replace(" ", "");
        Counter counter = new Counter(CounterType.Print);
        counter.Mono = Convert.ToInt32(s1);
        counter.Total = Convert.ToInt32(s2);
        // Color is derived rather than read: total 5000 with mono 3200 gives color 1800. When the
        // total is not positive, Color keeps its default.
        if (counter.Total > 0)
          counter.Color = counter.Total - counter.Mono;
        if (counter.Total > 0)
          list.Add(counter);
      }
      catch
      {
      }
      try
      {
        int index2 = str1.IndexOf("<b>Fax</b></p></td><td><p>");
        int num2 = str1.IndexOf("Total</p></td><td><p>", index2) + 60;
        string str2 = str1.Substring(index2, num2 - index2);
        // The extra +1 makes this skip 30 characters, one more than in the print block, to land on
        // the value of this row's mono cell.
        int index3 = str2.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length + 1;
        int num3 = str2.IndexOf("</p></td>", index3);
        string s1 = str2.Substring(index3, num3 - index3).Replace(" ", "").Replace(">", "");
        int index4 = str2.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
        int num4 = str2.IndexOf("</p></td>", index4);
        string s2 = str2.Substring(index4, num4 - index4).Replace(" ", "");
        // Fax gets Total and Mono only; no color value is derived for it.
        Counter counter = new Counter();
        counter.Type = CounterType.Fax;
        counter.Total = Convert.ToInt32(s2);
        counter.Mono = Convert.ToInt32(s1);
        if (counter.Total > 0)
          list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // The copy section is found by the tail of its bold heading and is parsed exactly like the
        // print section, including the derived color.
        int index2 = str1.IndexOf("pia</b></p></td><td><p>");
        int num2 = str1.IndexOf("Total</p></td><td><p>", index2) + 60;
        string str2 = str1.Substring(index2, num2 - index2);
        int index3 = str2.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length + 1;
        int num3 = str2.IndexOf("</p></td>", index3);
        string s1 = str2.Substring(index3, num3 - index3).Replace(" ", "").Replace(">", "");
        int index4 = str2.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
        int num4 = str2.IndexOf("</p></td>", index4);
        string s2 = str2.Substring(index4, num4 - index4).Replace(" ", "");
        Counter counter = new Counter(CounterType.Copy);
        counter.Total = Convert.ToInt32(s2);
        counter.Mono = Convert.ToInt32(s1);
        if (counter.Total > 0)
          counter.Color = counter.Total - counter.Mono;
        if (counter.Total > 0)
          list.Add(counter);
      }
      catch
      {
      }
      // html1 will hold the mono pages-per-size section and html2 the colored-sides section, each
      // cut off at the next "Total". The paper-size counters below read from these two strings.
      string html1 = "";
      string html2 = "";
      try
      {
        int index2 = str1.IndexOf("ticos impressos</b></p></td><td><p>");
        int num2 = str1.IndexOf("Total", index2);
        html1 = str1.Substring(index2, num2 - index2);
        try
        {
          // The colored section is optional. If it is missing, the inner catch leaves html2 empty,
          // and every size below then uses Total = Mono.
          int index3 = str1.IndexOf("Lados coloridos impressos</b></p></td><td><p>");
          int num3 = str1.IndexOf("Total", index3);
          html2 = str1.Substring(index3, num3 - index3);
        }
        catch
        {
        }
      }
      catch
      {
        // Without the mono section no size can be parsed, so the method returns here; this also
        // skips the duplex and scan counters further down.
        return list;
      }
      try
      {
        // A3 mono is the plain-paper row plus custom types 6 and 2, which are optional. For
        // example, plain 100 plus type 6 at 5 and type 2 at 0 gives mono 105.
        int index2 = html1.IndexOf("A3-Papel comum</p></td><td><p>") + "A3-Papel comum</p></td><td><p>".Length;
        int num2 = html1.IndexOf("</p></td>", index2);
        string s1 = html1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter();
        counter.Type = CounterType.A3;
        counter.Mono = Convert.ToInt32(s1);
        try
        {
          int index3 = html1.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        // The plain-paper row in html2 is not wrapped in its own try. If html2 exists but lacks
        // it, the outer catch drops the A3 counter entirely.
        if (html2 != "")
        {
          int index3 = html2.IndexOf("A3-Papel comum</p></td><td><p>") + "A3-Papel comum</p></td><td><p>".Length;
          int num3 = html2.IndexOf("</p></td>", index3);
          string s2 = html2.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Color = Convert.ToInt32(s2);
          try
          {
            int index4 = html2.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          // Continuing the example, color 40 gives a total of 105 + 40 = 145.
          counter.Total = counter.Mono + counter.Color;
        }
        else
          counter.Total = counter.Mono;
        // A3 is added even when its total is zero, unlike A4 and A5.
        list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // A4 mono sums several optional rows onto the plain-paper row: custom types 1 to 6,
        // labels, letterhead, and one row matched by its label ending.
        int index2 = html1.IndexOf("A4-Papel comum</p></td><td><p>") + "A4-Papel comum</p></td><td><p>".Length;
        int num2 = html1.IndexOf("</p></td>", index2);
        string s1 = html1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter(CounterType.A4);
        counter.Mono = Convert.ToInt32(s1);
        try
        {
          int index3 = html1.IndexOf("A4-Tipo personalizado 1</p></td><td><p>") + "A4-Tipo personalizado 1</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Tipo personalizado 3</p></td><td><p>") + "A4-Tipo personalizado 3</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Tipo personalizado 4</p></td><td><p>") + "A4-Tipo personalizado 4</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Tipo personalizado 5</p></td><td><p>") + "A4-Tipo personalizado 5</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Etiquetas</p></td><td><p>") + "A4-Etiquetas</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          int index3 = html1.IndexOf("A4-Timbrado</p></td><td><p>") + "A4-Timbrado</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        try
        {
          // This matches the first row in html1 whose label ends in "ncia", whichever paper size
          // that row belongs to.
          int index3 = html1.IndexOf("ncia</p></td><td><p>") + "ncia</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        // The color side mirrors the mono rows one for one; only its plain-paper row is required,
        // as with A3.
        if (html2 != "")
        {
          int index3 = html2.IndexOf("A4-Papel comum</p></td><td><p>") + "A4-Papel comum</p></td><td><p>".Length;
          int num3 = html2.IndexOf("</p></td>", index3);
          string s2 = html2.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Color = Convert.ToInt32(s2);
          try
          {
            int index4 = html2.IndexOf("A4-Tipo personalizado 1</p></td><td><p>") + "A4-Tipo personalizado 1</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Tipo personalizado 3</p></td><td><p>") + "A4-Tipo personalizado 3</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Tipo personalizado 4</p></td><td><p>") + "A4-Tipo personalizado 4</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Tipo personalizado 5</p></td><td><p>") + "A4-Tipo personalizado 5</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Etiquetas</p></td><td><p>") + "A4-Etiquetas</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("A4-Timbrado</p></td><td><p>") + "A4-Timbrado</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          try
          {
            int index4 = html2.IndexOf("ncia</p></td><td><p>") + "ncia</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          counter.Total = counter.Mono + counter.Color;
        }
        else
          counter.Total = counter.Mono;
        // A4 is kept only with a positive total, so a printer that reports zero A4 pages adds no
        // A4 counter.
        if (counter.Total > 0)
          list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // A5 follows the A3 pattern with just plain paper and custom type 6, but it is added only
        // when its total is positive.
        int index2 = html1.IndexOf("A5-Papel comum</p></td><td><p>") + "A5-Papel comum</p></td><td><p>".Length;
        int num2 = html1.IndexOf("</p></td>", index2);
        string s1 = html1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter();
        counter.Type = CounterType.A5;
        counter.Mono = Convert.ToInt32(s1);
        try
        {
          int index3 = html1.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        if (html2 != "")
        {
          int index3 = html2.IndexOf("A5-Papel comum</p></td><td><p>") + "A5-Papel comum</p></td><td><p>".Length;
          int num3 = html2.IndexOf("</p></td>", index3);
          string s2 = html2.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Color = Convert.ToInt32(s2);
          try
          {
            int index4 = html2.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          counter.Total = counter.Mono + counter.Color;
        }
        else
          counter.Total = counter.Mono;
        if (counter.Total > 0)
          list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // The Ofício rows are found by the last letters of their label, so any other label ending
        // the same way that comes earlier in html1 would be matched instead.
        int index2 = html1.IndexOf("cio-Papel comum</p></td><td><p>") + "cio-Papel comum</p></td><td><p>".Length;
        int num2 = html1.IndexOf("</p></td>", index2);
        string s1 = html1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter();
        counter.Type = CounterType.Ofício;
        counter.Mono = Convert.ToInt32(s1);
        try
        {
          int index3 = html1.IndexOf("cio-Tipo personalizado 6</p></td><td><p>") + "cio-Tipo personalizado 6</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        if (html2 != "")
        {
          int index3 = html2.IndexOf("cio-Papel comum</p></td><td><p>") + "cio-Papel comum</p></td><td><p>".Length;
          int num3 = html2.IndexOf("</p></td>", index3);
          string s2 = html2.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Color = Convert.ToInt32(s2);
          try
          {
            int index4 = html2.IndexOf("cio-Tipo personalizado 6</p></td><td><p>") + "cio-Tipo personalizado 6</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          counter.Total = counter.Mono + counter.Color;
        }
        else
          counter.Total = counter.Mono;
        // Ofício is added even with a zero total.
        list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // Executive uses the same two-row pattern as A5 and is always added once its plain row
        // parses.
        int index2 = html1.IndexOf("Executivo-Papel comum</p></td><td><p>") + "Executivo-Papel comum</p></td><td><p>".Length;
        int num2 = html1.IndexOf("</p></td>", index2);
        string s1 = html1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter();
        counter.Type = CounterType.Executive;
        counter.Mono = Convert.ToInt32(s1);
        try
        {
          int index3 = html1.IndexOf("Executivo-Tipo personalizado 6</p></td><td><p>") + "Executivo-Tipo personalizado 6</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        if (html2 != "")
        {
          int index3 = html2.IndexOf("Executivo-Papel comum</p></td><td><p>") + "Executivo-Papel comum</p></td><td><p>".Length;
          int num3 = html2.IndexOf("</p></td>", index3);
          string s2 = html2.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Color = Convert.ToInt32(s2);
          try
          {
            int index4 = html2.IndexOf("Executivo-Tipo personalizado 6</p></td><td><p>") + "Executivo-Tipo personalizado 6</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          counter.Total = counter.Mono + counter.Color;
        }
        else
          counter.Total = counter.Mono;
        list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // Letter repeats the Executive pattern on the "Carta" rows.
        int index2 = html1.IndexOf("Carta-Papel comum</p></td><td><p>") + "Carta-Papel comum</p></td><td><p>".Length;
        int num2 = html1.IndexOf("</p></td>", index2);
        string s1 = html1.Substring(index2, num2 - index2).Replace(" ", "");
        Counter counter = new Counter();
        counter.Type = CounterType.Letter;
        counter.Mono = Convert.ToInt32(s1);
        try
        {
          int index3 = html1.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
          int num3 = html1.IndexOf("</p></td>", index3);
          string s2 = html1.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Mono += Convert.ToInt32(s2);
        }
        catch
        {
        }
        if (html2 != "")
        {
          int index3 = html2.IndexOf("Carta-Papel comum</p></td><td><p>") + "Carta-Papel comum</p></td><td><p>".Length;
          int num3 = html2.IndexOf("</p></td>", index3);
          string s2 = html2.Substring(index3, num3 - index3).Replace(" ", "");
          counter.Color = Convert.ToInt32(s2);
          try
          {
            int index4 = html2.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
            int num4 = html2.IndexOf("</p></td>", index4);
            string s3 = html2.Substring(index4, num4 - index4).Replace(" ", "");
            counter.Color += Convert.ToInt32(s3);
          }
          catch
          {
          }
          counter.Total = counter.Mono + counter.Color;
        }
        else
          counter.Total = counter.Mono;
        list.Add(counter);
      }
      catch
      {
      }
      try
      {
        // Duplex searches the full page, not str1. Positions are found in a lowercased copy and
        // then applied to the original string, which relies on lowercasing keeping every character
        // at its position.
        int num2 = html.ToLower().IndexOf("contagem folhas de m");
        int num3 = html.ToLower().IndexOf("ginas usadas", num2);
        // 16 is the length of "</p></td><td><p>", so index2 points at the first character of the
        // value cell.
        int index2 = html.ToLower().IndexOf("</p></td><td><p>", num3) + 16;
        int num4 = html.ToLower().IndexOf("</p></td>", index2);
        int num5 = Convert.ToInt32(html.Substring(index2, num4 - index2).Replace(" ", ""));
        int num6 = html.ToLower().IndexOf("lados selecionados");
        int num7 = html.ToLower().IndexOf("</p></td><td><p>", num6) + 16;
        int num8 = html.ToLower().IndexOf("</p></td>", num7);
        int num9 = Convert.ToInt32(html.Substring(num7, num8 - num7).Replace(" ", ""));
        // Duplex counts two sides per sheet printed on both sides. With 1500 sides and 1000 sheets
        // this gives (1500 − 1000) × 2 = 1000. When sides do not exceed sheets, the exception is
        // caught at once and no Duplex counter is added.
        if (num9 > num5)
        {
          Counter counter = new Counter(CounterType.Duplex);
          counter.Total = (num9 - num5) * 2;
          list.Add(counter);
        }
        else
          throw new Exception("Valores inválidos para calculo de contador duplex.");
      }
      catch
      {
      }
      try
      {
        // The scan count is the value after the first "rede" that follows the scan-usage heading.
        int num2 = html.ToLower().IndexOf("uso de digitaliza");
        int num3 = html.ToLower().IndexOf("rede", num2);
        int index2 = html.ToLower().IndexOf("</p></td><td><p>", num3) + 16;
        int num4 = html.ToLower().IndexOf("</p></td>", index2);
        string s = html.Substring(index2, num4 - index2).Replace(" ", "");
        Counter counter = new Counter(CounterType.Scan);
        counter.Total = Convert.ToInt32(s);
        // Scan is added for any value that parses, zero included.
        list.Add(counter);
      }
      catch
      {
      }
      return list;
    }

    /// <summary>
    /// Reads the first drop-down on the page and maps the text of its selected option to a language
    /// by substring match. Text that matches none of the checks gives Unknown. If there is no such
    /// drop-down, the IndexOf and Substring calls throw.
    /// </summary>
    private LexmarkStatistics.Language GetLanguageHtmlParser(string html)
    {
      int index1 = html.IndexOf("<SELECT NAME=");
      int index2 = html.IndexOf("</SELECT>", index1);
      string str1 = html.Substring(index1, index2 - index1);
      int index3 = str1.IndexOf("<OPTION SELECTED VALUE=");
      int index4 = str1.IndexOf("</OPTION>", index3);
      string str2 = str1.Substring(index3, index4 - index3);
      // The checks run in order, English, then Spanish, then Portuguese, and the first match wins.
      // Each test uses > 0, which works because the slice always starts with the option tag and
      // the language name therefore never sits at position 0.
      if (str2.ToLower().IndexOf("english") > 0)
        return LexmarkStatistics.Language.EN_EN;
      if (str2.ToLower().IndexOf("español") > 0)
        return LexmarkStatistics.Language.ES_ES;
      return str2.ToLower().IndexOf("português") > 0 ? LexmarkStatistics.Language.PT_BR : LexmarkStatistics.Language.Unknown;
    }

    /// <summary>
    /// Logs in with a hand-built HTTP request, pulls the session cookie values out of the raw
    /// response, then requests the statistics page with those cookies. Each step uses its own
    /// connection through SendPacket. If either cookie is absent, the searches below give indexes
    /// that make Substring throw or return the wrong text.
    /// </summary>
    private string DoAuth(string ip)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("POST /cgi-bin/posttest/printer/login.html HTTP/1.1\r\n");
      stringBuilder.Append("Accept: image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*\r\n");
      stringBuilder.Append("Referer: http://" + ip + "/cgi-bin/dynamic/printer/login.html?login_type=password_only&accid=13&goto=%2Fcgi%2Dbin%2Fdynamic%2Freports_and_information.html\r\n");
      stringBuilder.Append("Accept-Language: pt-BR\r\n");
      stringBuilder.Append("Content-Type: application/x-www-form-urlencoded\r\n");
      stringBuilder.Append("User-Agent: Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; GTB6; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; OfficeLiveConnector.1.4; OfficeLivePatch.1.3; InfoPath.2; FDM; MS-RTC LM 8; MS-RTC EA 2) chromeframe/5.0.342.0\r\n");
      stringBuilder.Append("Accept-Encoding: identity\r\n");
      stringBuilder.Append("Host: " + ip + "\r\n");
      // The password is appended to the form body exactly as stored, with no URL encoding.
      string body = "login_type=password_only&goto=%2Fcgi-bin%2Fdynamic%2Freports_and_information.html&accid=13&password=" + this._printerDevice.HttpCredential.Password;
      // Content-Length counts UTF-8 bytes of the body, matching the encoding used for the whole
      // request below, so a non-ASCII password still gets the right length.
      stringBuilder.Append("Content-Length: " + Encoding.UTF8.GetByteCount(body).ToString() + "\r\n");
      stringBuilder.Append("Connection: Keep-Alive\r\n");
      stringBuilder.Append("Cache-Control: no-cache\r\n");
      // The empty line ends the headers; the body must follow it directly.
      stringBuilder.Append("\r\n");
      stringBuilder.Append(body);
      string str1 = stringBuilder.ToString();
      byte[] bytes = Encoding.UTF8.GetBytes(str1);
      string input = this.SendPacket(bytes, ip, 80);
      // Each value runs from just after its name to the next ';', as in a Set-Cookie header.
      int startIndex1 = input.IndexOf("session_id=") + "session_id=".Length;
      int num1 = input.IndexOf(";", startIndex1);
      string str2 = input.Substring(startIndex1, num1 - startIndex1);
      int startIndex2 = input.IndexOf("session_key=") + "session_key=".Length;
      int num2 = input.IndexOf(";", startIndex2);
      string str3 = input.Substring(startIndex2, num2 - startIndex2);
      stringBuilder = new StringBuilder();
      stringBuilder.Append("GET /cgi-bin/dynamic/printer/config/reports/devicestatistics.html HTTP/1.1\r\n");
      stringBuilder.Append("Accept: image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*\r\n");
      stringBuilder.Append("Referer: http://" + ip + "/cgi-bin/dynamic/reports_and_information.html?sessionid=" + str2 + "&sessionkey=" + str3 + "\r\n");
      stringBuilder.Append("Accept-Language: pt-BR\r\n");
      stringBuilder.Append("User-Agent: Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; GTB6; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; OfficeLiveConnector.1.4; OfficeLivePatch.1.3; InfoPath.2; FDM; MS-RTC LM 8; MS-RTC EA 2) chromeframe/5.0.342.0\r\n");
      stringBuilder.Append("Accept-Encoding: identity\r\n");
      stringBuilder.Append("Host: " + ip + "\r\n");
      stringBuilder.Append("Connection: Keep-Alive\r\n");
      // The session values are sent both as cookies and inside the Referer query.
      stringBuilder.Append("Cookie: session_id=" + str2 + "; session_key=" + str3 + "\r\n");
      stringBuilder.Append("\r\n");
      string str4 = stringBuilder.ToString();
      byte[] packet = Encoding.UTF8.GetBytes(str4);
      // Returns the raw response, status line and headers included. The parser only searches for
      // labels, so the headers stay in the string without harm.
      return this.SendPacket(packet, ip, 80);
    }

    /// <summary>
    /// Sends one raw request over IPv4 TCP and returns everything received until the peer closes
    /// the connection or a read fails. Connect and send failures are rethrown as plain Exceptions
    /// carrying the host, the port and the original message.
    /// </summary>
    public string SendPacket(byte[] packet, string ipAddressDestination, int port)
    {
      Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
      // 10000 ms per read. With Keep-Alive the printer may hold the connection open, so the loop
      // then ends only when this timeout throws.
      socket.ReceiveTimeout = 10000;
      socket.DontFragment = true;
      // IPAddress.Parse needs a literal address; a host name throws FormatException here, before
      // the connect step and outside its wrapping.
      IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(ipAddressDestination), port);
      try
      {
        socket.Connect(ipAddressDestination, port);
      }
      catch (Exception ex)
      {
        throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
      }
      try
      {
        // The socket is already connected, so SendTo goes to the same endpoint that was passed to
        // Connect.
        socket.SendTo(packet, SocketFlags.None, (EndPoint) remoteEP);
      }
      catch (Exception ex)
      {
        throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
      }
      EndPoint remoteEP1 = (EndPoint) new IPEndPoint(IPAddress.Any, 0);
      string str = "";
      byte[] buffer = new byte[10240];
      int num = 0;
      // ReceiveFrom returns 0 when the peer closes the connection; a timeout or other error is
      // also mapped to 0, so either ends the loop with the data gathered so far.
      do
      {
        try
        {
          num = socket.ReceiveFrom(buffer, ref remoteEP1);
          // ASCII decoding turns every non-ASCII byte into '?', so accented letters in the page
          // arrive as '?'.
          str += Encoding.ASCII.GetString(buffer, 0, num);
        }
        catch
        {
          // A failed read is treated the same as end of data, so a timeout returns partial text
          // instead of an error.
          num = 0;
        }
      }
      while (num != 0);
      try
      {
        // Close errors are ignored, so the collected response is still returned.
        socket.Close();
      }
      catch
      {
      }
      return str;
    }
  }
}
