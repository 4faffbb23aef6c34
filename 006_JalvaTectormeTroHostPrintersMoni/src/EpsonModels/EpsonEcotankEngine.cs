/*
 * Reads the serial number and page counters of a model that packs them into one binary SNMP value.
 * The byte array is rendered as space-separated hex pairs, and fixed marker sequences locate the
 * fields. The text after a serial key becomes the serial number. The bytes between a run of eight
 * FF bytes and a second key become six little-endian 32-bit counters. LoadCountersList lets the
 * base class fill the device's list first, then adds total, blank-page, ADF and scan counters, and
 * finally aligns or creates the jobs counter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
  public class EpsonEcotankEngine : EpsonStatistics
  {
    TraceHelper _trace;

    /// <summary>
    /// GetSerialNumber and LoadCountersList both read this OID. The keys below are searched in its
    /// hex text, so they must keep the "XX " spacing that the reply is converted to.
    /// </summary>
    readonly string _oidResponse = ".1.3.6.1.4.1.1248.1.2.2.1.1.1.4.1";   // Ecotank L5190
    readonly string _keySerialNumber = "37 05 02 00 00 00 00 40 0A ";
    readonly string _keySerialNumberForCounters = "37 05 02 ";

    public EpsonEcotankEngine(PrinterDevice printerDevice)
    {
      // Construtor
      _printerDevice = printerDevice;
      _trace = new TraceHelper("Monitoration", printerDevice.IpAddressResolved);
    }

    public override string GetSerialNumber()
    {
      try
      {
        // BitConverter.ToString yields uppercase pairs joined by "-", e.g. "AB-0C". Replacing the
        // hyphens gives "AB 0C", the form the keys are written in.
        string __response = BitConverter.ToString((byte[])SnmpHelper.GetResponseArray(_oidResponse, _printerDevice));
        __response = __response.Replace('-', ' ');
        return FormatResponseSerialNumber(__response);
      }
      catch
      {
        // Any failure falls back to the inherited serial number lookup. That includes a missing
        // key, which throws below, and a reply that is not a byte array.
        return base.GetSerialNumber();
      }
    }

    /// <summary>
    /// Cuts everything up to and including the key; because the key ends in a space, the remainder
    /// starts on the next pair. At most 30 characters are kept, which is ten pairs, and hexToString
    /// converts them. A shorter remainder is converted whole.
    /// </summary>
    private string FormatResponseSerialNumber(string response)
    {
      int __maxLength = 30;
      int __positionKey = response.IndexOf(_keySerialNumber, 0);
      if (!__positionKey.Equals(-1))
      {
        response = response.Remove(0, __positionKey);
        response = response.Remove(0, _keySerialNumber.Length);
        if (response.Length < __maxLength)
        {
          return hexToString(response);
        }
        // Remove keeps the first 30 characters. The 30th is a separator space, which the trim then
        // drops.
        response = response.Remove(__maxLength, response.Length - __maxLength);
        response = response.TrimEnd().TrimStart();
        return hexToString(response);
      }
      _trace.Write(_keySerialNumber + " não encontrado");
      // The bare exception only tells GetSerialNumber to fall back, and the trace line records
      // which key was missing.
      throw new Exception();
    }

    public override void LoadCountersList()
    {
      // The base counters are loaded first, and the jobs check at the end scans whatever the
      // device's list then holds.
      base.LoadCountersList();

      // Define contadores temporarios
      string __hexTotalColor = "";
      string __hexTotalMono = "";
      string __hexBlankPages = "";
      string __hexAdf = "";
      string __hexScanMono = "";
      string __hexScanColor = "";

      // Atribui os contadores do Printer Device
      Counter __countTotal = new Counter(CounterType.Total);
      Counter __countBlank = new Counter(CounterType.BlankPages);
      // The ADF bytes are stored in a counter typed TotalDuplex.
      Counter __countAdf = new Counter(CounterType.TotalDuplex);
      Counter __countScan = new Counter(CounterType.Scanner);

      // Pega a resposta da OID
      string __responseFull = BitConverter.ToString((byte[])SnmpHelper.GetResponseArray(_oidResponse, _printerDevice));
      __responseFull = __responseFull.Replace('-', ' ');

      // Trata a string de resposta
      string[] __responseList = FormatResponseCounters(ref __responseFull);
      // A null list means a marker was not found. The method then returns without adding any of
      // its counters or touching the jobs counter.
      if (__responseList == null) return;

      // Faz um loop na lista de inteiros hexadecimais
      for (int __i = 0; __i < __responseList.Length; __i++)
      {
        // Carga 1° Contador: Total Color
        if (__i <= 3)
        {
          // Each counter takes four consecutive bytes with the least significant first; prepending
          // reverses them, so "10 27 00 00" becomes "00002710", which is 10000.
          if (!__responseList[__i].ToString().Equals(""))
          {
            // Zero bytes are kept so every digit stays in place; a counter whose bytes are all
            // zero parses to zero.
            __hexTotalColor = __responseList[__i] + __hexTotalColor;
          }
        }
        // Carga 2° Contador: Total Mono
        else if (__i >= 4 && __i <= 7)
        {
          // Indices 4 to 7 hold the second counter. The same four-pair, low-byte-first layout
          // repeats every four positions up to index 23, and any later tokens are ignored.
          if (!__responseList[__i].ToString().Equals(""))
          {
            __hexTotalMono = __responseList[__i] + __hexTotalMono;
          }
        }
        // Carga 3° Contador: Blank Pages
        else if (__i >= 8 && __i <= 11)
        {
          if (!__responseList[__i].ToString().Equals(""))
          {
            __hexBlankPages = __responseList[__i] + __hexBlankPages;
          }
        }
        // Carga 4° Contador: Auto Document Feeder
        else if (__i >= 12 && __i <= 15)
        {
          if (!__responseList[__i].ToString().Equals(""))
          {
            __hexAdf = __responseList[__i] + __hexAdf;
          }
        }
        // Carga 5° Contador: Scan Mono
        else if (__i >= 16 && __i <= 19)
        {
          if (!__responseList[__i].ToString().Equals(""))
          {
            __hexScanMono = __responseList[__i] + __hexScanMono;
          }
        }
        // Carga 6° Contador: Scan Color
        else if (__i >= 20 && __i <= 23)
        {
          if (!__responseList[__i].ToString().Equals(""))
          {
            __hexScanColor = __responseList[__i] + __hexScanColor;
          }
        }
      }

      // Carga dos valores para Printer Device
      try
      {
        // At most eight hex digits reach each parse, so it fits an int, but a value with the top
        // bit set, such as FFFFFFFF, parses to a negative number. An empty string means too few
        // tokens arrived, so that field keeps its default.
        if (!__hexTotalColor.Equals("")) { __countTotal.Color = int.Parse(__hexTotalColor, NumberStyles.HexNumber); }
        if (!__hexTotalMono.Equals("")) { __countTotal.Mono = int.Parse(__hexTotalMono, NumberStyles.HexNumber); }
        // Total is the sum of the two parsed parts, so 10000 color and 2500 mono give 12500.
        __countTotal.Total = __countTotal.Mono + __countTotal.Color;

        AddCounter(_printerDevice, __countTotal);
      }
      catch { _trace.Write("Falha ao criar contador total. { " + __hexTotalColor + "|" + __hexTotalMono + "}"); }

      // Each counter has its own try block, so a parse failure skips only that counter and traces
      // its raw hex; the counters after it still load.
      try
      {
        if (!__hexBlankPages.Equals("")) { __countBlank.Total = int.Parse(__hexBlankPages, NumberStyles.HexNumber); }

        AddCounter(_printerDevice, __countBlank);
      }
      catch { _trace.Write("Falha ao criar contador blank pages. {" + __hexBlankPages + "}"); }

      try
      {
        if (!__hexAdf.Equals("")) { __countAdf.Total = int.Parse(__hexAdf, NumberStyles.HexNumber); }

        AddCounter(_printerDevice, __countAdf);
      }
      catch { _trace.Write("Falha ao criar contador adf. {" + __hexAdf + "}"); }

      try
      {
        if (!__hexScanMono.Equals("")) { __countScan.Mono = int.Parse(__hexScanMono, NumberStyles.HexNumber); }
        if (!__hexScanColor.Equals("")) { __countScan.Color = int.Parse(__hexScanColor, NumberStyles.HexNumber); }
        __countScan.Total = __countScan.Mono + __countScan.Color;

        AddCounter(_printerDevice, __countScan);
      }
      catch { _trace.Write("Falha ao criar contador scan. {" + __hexScanMono + "|" + __hexScanColor + "}"); }

      // Tratamento para a oid de jobs do plugin
      bool __isJobCounter = false;
      // Looks for a jobs counter already on the device. One with no positive total takes this
      // device total, with mono and color zeroed. One with a positive total but a non-zero mono or
      // color only has those zeroed. Either case ends the method at once.
      foreach (var __counter in _printerDevice.CountersList)
      {
        if (__counter.Type.Equals(CounterType.BlueTokenJobs))
        {
          __isJobCounter = true;
          if (__counter.Total <= 0)
          {
            __counter.Total = __countTotal.Total;
            __counter.Mono = __counter.Color = 0;
            return;
          }
          else if (__counter.Mono > 0 || __counter.Color > 0)
          {
            __counter.Mono = __counter.Color = 0;
            return;
          }
        }
      }

      // A jobs counter is created only when none existed, and it carries the computed total. An
      // existing one with a positive total and zero mono and color is left unchanged.
      if (!__isJobCounter)
      {
        Counter __countJob = new Counter(CounterType.BlueTokenJobs)
        {
          Total = __countTotal.Total,
          Mono = 0,
          Color = 0
        };
        AddCounter(_printerDevice, __countJob);
        return;
      }
    }

    /// <summary>
    /// Trims the hex text to the counter block: everything through the eight-FF marker is removed,
    /// then everything from the first "37 05 02 " after it. If either marker is missing, IndexOf
    /// gives -1, Remove throws, and null is returned after tracing. Because the parameter is ref,
    /// the caller's string is left trimmed too.
    /// </summary>
    private string[] FormatResponseCounters(ref string response)
    {

      string __encontrar = "FF FF FF FF FF FF FF FF";

      try
      {
        int __posicao = response.IndexOf(__encontrar, 0);

        response = response.Remove(0, __posicao);

        response = response.Remove(0, __encontrar.Length);

        response = response.Remove(response.IndexOf(_keySerialNumberForCounters)).TrimStart().TrimEnd();

        // Armazena os itens em uma lista para nivelar os tamanhos das Strings hexadecimais
        return response.Split();
      }
      catch { _trace.Write("Falha ao manipular lista de Hexadecimais"); return null; }

    }
  }
}
