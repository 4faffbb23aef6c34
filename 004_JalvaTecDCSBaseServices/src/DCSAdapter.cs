/*
 * Passes one service name and a serialized parameter string to CallServicesManager.CallServiceNET,
 * and returns the reply as an ANSI string in COM task memory. Incoming parameters are unpacked
 * into a jagged string array, one row per parameter. Outputs are packed back into the same
 * collection under new names and serialized.
 */
using System;
using System.Runtime.InteropServices;
using JalvaTec.DCS.Services;


namespace JalvaTec.DCS.BaseServices
{
	public class DCSAdapter
	{

		[DllImport("ole32.dll")]
		private static extern IntPtr CoTaskMemAlloc(int cb);

		/// <summary>
		/// Parameters must be named p0, p1, … for scalars or a0, a1, … for arrays, with no gaps,
		/// because the loop probes only indices 0 to Count-1. An array value is itself a serialized
		/// collection keyed "0", "1", ….
		/// </summary>
		public static IntPtr CallClassLibraryNET(string servico,string callDataCollection)
		{
			// nome do servico 
			// Estruturar chamada da collecao de dados
			// Chamar rotina de atendimento retornada em uma collecao de dados
			// estruturar os parametros e serializar a string correspondente
			string _result = null;

			DCSParameterCollection dataCollection = new DCSParameterCollection();
			dataCollection.DeSerialize(ref callDataCollection);
			string[][] values = new string[dataCollection.Count()][];
			bool[] isArray = new bool[dataCollection.Count()];
			for (int t=0; t < dataCollection.Count();t++)
			{				
				values[t] = new string[1];
				object buff = null;
				if(dataCollection.Get("p"+t.ToString(),ref buff))
				{
					values[t][0] = buff.ToString();
					isArray[t] = false;
				}
				else if (dataCollection.Get("a"+t.ToString(),ref buff))
				{
					isArray[t] = true;
					DCSParameterCollection dcol = new DCSParameterCollection();
					string stemp = buff.ToString();
					dcol.DeSerialize(ref stemp);
					values[t] = new string[dcol.Count()];
					for (int v=0; v < dcol.Count(); v++)
					{
						object outbuff = null;
						if (dcol.Get(v.ToString(),ref outbuff))
						{
							values[t][v] = outbuff.ToString();
						}						
					}
				}
			}
			string[][] returnValues = null;
			string[] returnObjects = null;
			string errorOut = "";
			string returnData = "";
			bool execOK = CallServicesManager.CallServiceNET(servico,values,ref returnValues,ref returnObjects,ref errorOut);
			// Clearing reuses the collection for the reply. Outputs are named pout<t> or
			// parrayout<t>, chosen by the input's isArray flag at the same index.
			dataCollection.Clear();
			if (execOK && returnValues != null && returnValues.Length > 0)
			{
				for (int t=0; t < returnValues.Length; t++)
				{
					if (returnValues[t] != null)
					{
						if (!isArray[t])
						{
							dataCollection.Add("pout"+t,returnValues[t][0]);
						}
						else
						{
							DCSParameterCollection dcol = new DCSParameterCollection();
							dcol.ArrayToValues(returnValues[t],"");
							string stemp = "";
							dcol.Serialize(ref stemp);
							dataCollection.Add("parrayout"+t,stemp);
						}
					}
				}
				dataCollection.Serialize(ref returnData);
				_result += returnData;
			}
			if (execOK && returnObjects != null && returnObjects.Length > 0)
			{
				dataCollection.Add("_callReturn",returnObjects[0]);
				// The collection still holds the output parameters, so this second serialization
				// carries them too and replaces the earlier result.
				dataCollection.Serialize(ref returnData);
				_result = returnData;
			}

			if (!execOK)
			{
				// A failure comes back as "ERRO:" followed by the service's error text.
				string returno = "ERRO:"+errorOut;
				return Marshal.StringToCoTaskMemAnsi(returno);
			}
			else
			{
				// The buffer comes from COM task memory, so the receiver owns it and frees it with
				// CoTaskMemFree. If no output was produced, _result is null and the pointer is
				// IntPtr.Zero.
				IntPtr returnToIS = Marshal.StringToCoTaskMemAnsi(_result);
				_result = null;
				System.GC.Collect();
				return returnToIS;
			}
		}

		public DCSAdapter()
		{
		}
	}
}
