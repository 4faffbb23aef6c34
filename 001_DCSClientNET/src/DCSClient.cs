/*
 * Wraps a native client library reached through P/Invoke: the constructor creates a native handle,
 * every later call passes it back, and the handle is destroyed once, through Dispose or the
 * finalizer. Callers set up a channel, then call remote services by name or move files to and from
 * a file box. Service calls turn each typed argument into text with a presence count and send up
 * to twelve of them. The returned texts are converted back into the caller's types with
 * Convert.ChangeType, so the thread culture set in the constructor governs both directions. Each
 * operation has a form that returns the status code and a form that throws a DCSException built
 * from it.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;

namespace DCSClientNET
{
	/// <summary>
	/// Status codes from the native entry points. The native int is cast straight to this enum, so
	/// DCS_OK is 0 and the rest count up from 1 (INTERNAL_ERROR) to 13 (INVALID_PARAMETER). A value
	/// outside that range still casts without error and simply matches no member.
	/// </summary>
	public enum DCSClientRET
	{
		DCS_OK = 0,
		INTERNAL_ERROR,
		CALL_IN_PROGRESS,
		CHANNEL_NOT_FOUND,
		CHANNEL_INITIALIZATION_ERROR,
		CHANNEL_ERROR,
		SERVER_NOT_FOUND,
		FILE_NOT_FOUND,
		FILEBOX_NOT_FOUND,
		DISK_FULL,
		FILE_EXIST,
		SERVICE_NOT_FOUND,
		PARAMETER_NOT_FOUND,
		INVALID_PARAMETER,
	};

	/// <summary>
	/// Handed to the native file calls as a plain int. Since the values are distinct powers of two
	/// they can be OR-ed, e.g. REPLACE_EXISTING | DELETE_AFTER_TRANSFER gives 3.
	/// </summary>
	public enum DCSFileFlags
	{
		NONE = 0,
		REPLACE_EXISTING = 1,  // Consider existing file as valid target to write output
		DELETE_AFTER_TRANSFER = 2,  // Delete local file after successfull transfer
	}

	/// <summary>
	/// Keeps the native handle from CriaDCSClient in idDCSClient and passes it to every native
	/// call; the disposed flag makes DestroiDCSClient run at most once for that handle.
	/// </summary>
	public class DCSClient : IDisposable
	{
		/// <summary>
		/// Set before the native destroy call, so a second Dispose, or the finalizer after a
		/// Dispose, does nothing.
		/// </summary>
		private bool disposed = false;

		// Membro auxiliar, apenas para preencher parametros "em branco"
		private object o = null;

		// ------------------------------------------------------------

		public DCSClient()
		{
			// Builds a pt-BR culture whose numbers use "." for decimals and no group separator,
			// and makes it the current culture of the constructing thread. ToString and
			// Convert.ChangeType in the service calls read this culture, so a double 3.5 travels
			// as "3.5" and "3.5" converts back to 3.5. CurrentCulture is per thread, so calls made
			// on another thread use that thread's own culture.
			System.Globalization.CultureInfo customCulture =
					new System.Globalization.CultureInfo("pt-BR", true);
			customCulture.NumberFormat.NumberDecimalSeparator = ".";
			customCulture.NumberFormat.NumberGroupSeparator = "";
			System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

			// Cria o objeto dcs
			idDCSClient = CriaDCSClient();
		}

		// Destrutor
		~DCSClient()
		{
			// Finalizer path for a client that was never disposed; the flag in ReleaseClient keeps
			// it from destroying the handle a second time.
			ReleaseClient();
		}

		// Dispose: chamado pelo cliente
		public void Dispose()
		{
			// Releases the native handle at a known point; calling Dispose again is harmless
			// because ReleaseClient checks the flag.
			ReleaseClient();
			GC.SuppressFinalize(this);	// We've already cleaned up our resources, so we tell the GC not to finalize.
		}

		// Libera os recursos
		private void ReleaseClient()
		{
			// The flag is flipped before DestroiDCSClient runs, so even if the native call throws,
			// no later path tries to destroy the same handle.
			if (!disposed)
			{
				disposed = true;

				// Destroi o objeto
				DestroiDCSClient(idDCSClient); 
			}
		}

		// Configura o canal de comunicação
		public void Channel(string remoteAddress)
		{
			// The shorter overloads fill the missing channel and parameters with empty strings,
			// never null, before reaching the native call.
			Channel(remoteAddress, string.Empty, string.Empty);
		}

		public void Channel(string remoteAddress, string channel)
		{
			Channel(remoteAddress, channel, string.Empty);
		}

		public void Channel(string remoteAddress, string channel, string parameters)
		{
			DCSClientRET ret = (DCSClientRET)ChannelDCSClient(idDCSClient, remoteAddress, channel, parameters);
			// Unlike the file and service calls, a channel failure builds its exception from the
			// code alone, because this native entry point returns no error text.
			if (ret != DCSClientRET.DCS_OK)
			{
				throw DCSException.fromRet(ret);  // Sempre gera excecao caso o Retorno não seja 0
			}
		}

		/// <summary>
		/// Status-returning service call. Each argument is turned into text, all are sent in one
		/// native call, and on success the returned texts are converted back into the caller's
		/// variables. errorMessage is filled by the native side through its ref slot.
		/// </summary>
		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9, ref T10 p10, ref T11 p11, ref T12 p12)
		{
			// Every text starts as "" because ref arguments to the native call must be definitely
			// assigned; ObtemString then overwrites each sP.
			string psRetorno = "";
			string sP1 = "";
			string sP2 = "";
			string sP3 = "";
			string sP4 = "";
			string sP5 = "";
			string sP6 = "";
			string sP7 = "";
			string sP8 = "";
			string sP9 = "";
			string sP10 = "";
			string sP11 = "";
			string sP12 = "";

			// Each n is the presence count sent beside its text: ObtemString sets 1 for a non-null
			// argument and 0 for null, so padding slots go out as "" with 0.
			int n1 = 0;
			int n2 = 0;
			int n3 = 0;
			int n4 = 0;
			int n5 = 0;
			int n6 = 0;
			int n7 = 0;
			int n8 = 0;
			int n9 = 0;
			int n10 = 0;
			int n11 = 0;
			int n12 = 0;

			ObtemString(p1, out sP1, out n1);
			ObtemString(p2, out sP2, out n2);
			ObtemString(p3, out sP3, out n3);
			ObtemString(p4, out sP4, out n4);
			ObtemString(p5, out sP5, out n5);
			ObtemString(p6, out sP6, out n6);
			ObtemString(p7, out sP7, out n7);
			ObtemString(p8, out sP8, out n8);
			ObtemString(p9, out sP9, out n9);
			ObtemString(p10, out sP10, out n10);
			ObtemString(p11, out sP11, out n11);
			ObtemString(p12, out sP12, out n12);
			// errorMessage is an out parameter passed on by ref, so it must be assigned here
			// first; the native side may replace it with its error text.
			errorMessage = "";

			DCSClientRET functionRet = (DCSClientRET)CallServiceDCSClient(idDCSClient, service, ref psRetorno, ref errorMessage, ref sP1, n1, ref sP2, n2, ref sP3, n3, ref sP4, n4, ref sP5, n5, ref sP6, n6, ref sP7, n7, ref sP8, n8, ref sP9, n9, ref sP10, n10, ref sP11, n11, ref sP12, n12);
			
			// On failure the status code is returned at once, with the default TRet and the ref
			// parameters left as they were, since the returned texts may not convert.
			if (functionRet != DCSClientRET.DCS_OK)
			{
				functionReturn = default(TRet);
				return functionRet;
			}
			// Uses the current culture: for TRet int and a returned "42" this gives 42, while an
			// empty or non-numeric text raises a FormatException here rather than producing a
			// status code.
			functionReturn = (TRet)Convert.ChangeType(psRetorno, typeof(TRet));
			// ObtemRetorno writes back only arguments that were non-null on the way in, so a null
			// argument, including each padding slot o, stays null and o is never changed by a
			// call.
			ObtemRetorno(sP1, ref p1);
			ObtemRetorno(sP2, ref p2);
			ObtemRetorno(sP3, ref p3);
			ObtemRetorno(sP4, ref p4);
			ObtemRetorno(sP5, ref p5);
			ObtemRetorno(sP6, ref p6);
			ObtemRetorno(sP7, ref p7);
			ObtemRetorno(sP8, ref p8);
			ObtemRetorno(sP9, ref p9);
			ObtemRetorno(sP10, ref p10);
			ObtemRetorno(sP11, ref p11);
			ObtemRetorno(sP12, ref p12);
			
			return functionRet;
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9, ref T10 p10, ref T11 p11)
		{
			// Each shorter overload fills its unused trailing slots with ref o. Since o is null,
			// those slots are sent as empty text with count 0 and left untouched on return; here
			// one slot is padded.
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref p9, ref p10, ref p11, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9, ref T10 p10)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref p9, ref p10, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref p9, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6, T7>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref o, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5, T6>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4, T5>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref p5, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3, T4>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref p4, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2, T3>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2, ref T3 p3)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref p3, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1, T2>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1, ref T2 p2)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref p2, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		public DCSClientRET CallService<TRet, T1>(string service, out TRet functionReturn, out string errorMessage, ref T1 p1)
		{
			return CallService(service, out functionReturn, out errorMessage, ref p1, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		/// <summary>
		/// With no arguments all twelve slots are padding, so only the service name goes out and
		/// only the return value and error text come back.
		/// </summary>
		public DCSClientRET CallService<TRet>(string service, out TRet functionReturn, out string errorMessage)
		{
			return CallService(service, out functionReturn, out errorMessage, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		/// <summary>
		/// Throwing service call with the same marshalling as the status-returning form, but
		/// errorMessage stays local and a non-zero code becomes a DCSException carrying it.
		/// </summary>
		public void CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(string service, out TRet functionReturn, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9, ref T10 p10, ref T11 p11, ref T12 p12)
		{
			string psRetorno = "";
			string sP1 = "";
			string sP2 = "";
			string sP3 = "";
			string sP4 = "";
			string sP5 = "";
			string sP6 = "";
			string sP7 = "";
			string sP8 = "";
			string sP9 = "";
			string sP10 = "";
			string sP11 = "";
			string sP12 = "";

			int n1 = 0;
			int n2 = 0;
			int n3 = 0;
			int n4 = 0;
			int n5 = 0;
			int n6 = 0;
			int n7 = 0;
			int n8 = 0;
			int n9 = 0;
			int n10 = 0;
			int n11 = 0;
			int n12 = 0;

			ObtemString(p1, out sP1, out n1);
			ObtemString(p2, out sP2, out n2);
			ObtemString(p3, out sP3, out n3);
			ObtemString(p4, out sP4, out n4);
			ObtemString(p5, out sP5, out n5);
			ObtemString(p6, out sP6, out n6);
			ObtemString(p7, out sP7, out n7);
			ObtemString(p8, out sP8, out n8);
			ObtemString(p9, out sP9, out n9);
			ObtemString(p10, out sP10, out n10);
			ObtemString(p11, out sP11, out n11);
			ObtemString(p12, out sP12, out n12);
			string errorMessage = "";

			DCSClientRET functionRet = (DCSClientRET)CallServiceDCSClient(idDCSClient, service, ref psRetorno, ref errorMessage, ref sP1, n1, ref sP2, n2, ref sP3, n3, ref sP4, n4, ref sP5, n5, ref sP6, n6, ref sP7, n7, ref sP8, n8, ref sP9, n9, ref sP10, n10, ref sP11, n11, ref sP12, n12);

			// Arguments are written back before the status is checked. On failure the caller's
			// variables already hold whatever texts the native side left, and a text that fails to
			// convert raises that conversion error instead of the DCSException.
			ObtemRetorno(sP1, ref p1);
			ObtemRetorno(sP2, ref p2);
			ObtemRetorno(sP3, ref p3);
			ObtemRetorno(sP4, ref p4);
			ObtemRetorno(sP5, ref p5);
			ObtemRetorno(sP6, ref p6);
			ObtemRetorno(sP7, ref p7);
			ObtemRetorno(sP8, ref p8);
			ObtemRetorno(sP9, ref p9);
			ObtemRetorno(sP10, ref p10);
			ObtemRetorno(sP11, ref p11);
			ObtemRetorno(sP12, ref p12);

			if (functionRet != DCSClientRET.DCS_OK)
			{
				throw DCSException.fromRet(functionRet, errorMessage);  // Sempre gera excecao caso o Retorno não seja 0
			}
			// Assigned only after the status check; when the exception is thrown, no return value
			// reaches the caller.
			functionReturn = (TRet)Convert.ChangeType(psRetorno, typeof(TRet));
		}
		/// <summary>
		/// Same padding scheme as the status-returning overloads: unused slots are filled with the
		/// null field o.
		/// </summary>
		public void CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9, ref T10 p10, ref T11 p11)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref p9, ref p10, ref p11, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9, ref T10 p10)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref p9, ref p10, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8, T9>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8, ref T9 p9)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref p9, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4, T5, T6, T7, T8>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7, ref T8 p8)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref p8, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4, T5, T6, T7>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6, ref T7 p7)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref p7, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4, T5, T6>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5, ref T6 p6)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref p6, ref o, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4, T5>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4, ref T5 p5)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref p5, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3, T4>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3, ref T4 p4)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref p4, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2, T3>(string service, out TRet function, ref T1 p1, ref T2 p2, ref T3 p3)
		{
			CallService(service, out function, ref p1, ref p2, ref p3, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1, T2>(string service, out TRet function, ref T1 p1, ref T2 p2)
		{
			CallService(service, out function, ref p1, ref p2, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet, T1>(string service, out TRet function, ref T1 p1)
		{
			CallService(service, out function, ref p1, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}
		public void CallService<TRet>(string service, out TRet function)
		{
			CallService(service, out function, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o, ref o);
		}

		/// <summary>
		/// Sends without a remote name, flags or compression pass empty strings and
		/// DCSFileFlags.NONE to the full throwing form.
		/// </summary>
		public void SendFile(string localFilePath, string fileBox)
		{
			SendFile(localFilePath, fileBox, string.Empty, DCSFileFlags.NONE, string.Empty);
		}

		public void SendFile(string localFilePath, string fileBox, string remoteFileName)
		{
			SendFile(localFilePath, fileBox, remoteFileName, DCSFileFlags.NONE, string.Empty);
		}

		public void SendFile(string localFilePath, string fileBox, string remoteFileName,
			DCSFileFlags fileFlags)
		{
			SendFile(localFilePath, fileBox, remoteFileName, fileFlags, string.Empty);
		}

		/// <summary>
		/// Status-returning send; the caller inspects the code and errorMessage itself instead of
		/// getting an exception.
		/// </summary>
		public DCSClientRET SendFile(
			string localFilePath,
			string fileBox,
			string remoteFileName,
			DCSFileFlags fileFlags,
			string compression,
			out string errorMessage)
		{
			// Convert.ChangeType yields the enum's underlying int, e.g. REPLACE_EXISTING |
			// DELETE_AFTER_TRANSFER becomes 3.
			int nativeFileFlags = (int)Convert.ChangeType(fileFlags, typeof(int));
			errorMessage = string.Empty;
			// remoteFileName and compression are optional, so null becomes empty text before
			// marshalling; localFilePath and fileBox are passed exactly as given.
			EnsureNotNull(ref remoteFileName);
			EnsureNotNull(ref compression);
			DCSClientRET ret = (DCSClientRET)SendFileDCSClient(
				idDCSClient,
				localFilePath,
				fileBox,
				remoteFileName,
				nativeFileFlags,
				compression,
				ref errorMessage);

			return ret;
		}

		public void SendFile(
			string localFilePath,
			string fileBox,
			string remoteFileName,
			DCSFileFlags fileFlags,
			string compression)
		{
			int nativeFileFlags = (int)Convert.ChangeType(fileFlags, typeof(int));
			string errorMessage = string.Empty;
			EnsureNotNull(ref remoteFileName);
			EnsureNotNull(ref compression);
			DCSClientRET ret = (DCSClientRET)SendFileDCSClient(
				idDCSClient,
				localFilePath,
				fileBox,
				remoteFileName,
				nativeFileFlags,
				compression,
				ref errorMessage);

			// On a non-zero code the native error text is put into the DCSException.
			if (ret != DCSClientRET.DCS_OK)
			{
				throw DCSException.fromRet(ret, errorMessage);  // Sempre gera excecao caso o Retorno não seja 0
			}
		}

		/// <summary>
		/// Status-returning receive; localFilePath is handed to the native parameter named
		/// destinationDirectory.
		/// </summary>
		public DCSClientRET ReceiveFile(
			string localFilePath,
			string fileBox,
			string remoteFileName,
			DCSFileFlags fileFlags,
			string compression,
			out string errorMessage)
		{
			int nativeFileFlags = (int)Convert.ChangeType(fileFlags, typeof(int));
			errorMessage = string.Empty;
			EnsureNotNull(ref remoteFileName);
			EnsureNotNull(ref compression);
			DCSClientRET ret = (DCSClientRET)ReceiveFileDCSClient(
				idDCSClient,
				localFilePath,
				fileBox,
				remoteFileName,
				nativeFileFlags,
				compression,
				ref errorMessage);

			return ret;
		}

		public void ReceiveFile(
			string localFilePath,
			string fileBox,
			string remoteFileName,
			DCSFileFlags fileFlags,
			string compression)
		{
			int nativeFileFlags = (int)Convert.ChangeType(fileFlags, typeof(int));
			string errorMessage = string.Empty;
			EnsureNotNull(ref remoteFileName);
			EnsureNotNull(ref compression);
			DCSClientRET ret = (DCSClientRET)ReceiveFileDCSClient(
				idDCSClient,
				localFilePath,
				fileBox,
				remoteFileName,
				nativeFileFlags,
				compression,
				ref errorMessage);

			// Throwing receive: a non-zero code becomes a DCSException with the native error text.
			if (ret != DCSClientRET.DCS_OK)
			{
				throw DCSException.fromRet(ret, errorMessage);  // Sempre gera excecao caso o Retorno não seja 0
			}
		}

		// ------------------------------------------------------------

		private void EnsureNotNull(ref string variable)
		{
			// Turns a null optional string into empty text; the ref replaces the parameter inside
			// the calling method, not the value its own caller passed.
			if (variable == null)
			{
				variable = string.Empty;
			}
		}

		/// <summary>
		/// Produces one argument's outgoing text and presence count. Non-null values use ToString
		/// under the current culture (true gives "True", 2.5 gives "2.5"); null gives "" with count
		/// 0.
		/// </summary>
		private void ObtemString<T>(T p, out string ps, out int n)
		{
			if (typeof(T).IsArray)
			{
				throw new NotImplementedException();
			}
			else if (p != null)
			{
				ps = p.ToString();
				n = 1;
			}
			else
			{
				ps = "";
				n = 0;
			}
		}

		/// <summary>
		/// Converts a returned text back into the argument's type using the current culture, but
		/// only when the argument held a value going in, so a null stays null. A text that cannot
		/// convert, such as "" for an int, raises the exception from Convert.ChangeType.
		/// </summary>
		private void ObtemRetorno<T>(string ps, ref T p)
		{
			if (p == null)
			{
				return;
			}
			p = (T)Convert.ChangeType(ps, typeof(T));
		}

		// ------------------------------------------------------------

		private IntPtr idDCSClient = IntPtr.Zero;

		/// <summary>
		/// Native entry points, all marshalling strings as ANSI text. The ref string parameters are
		/// read back after each call, which is how return values and error text reach the managed
		/// side.
		/// </summary>
		[DllImport("DCSClientDLL.dll", EntryPoint = "CriaDCSClient", CharSet = CharSet.Ansi)]
		public static extern IntPtr CriaDCSClient();
		[DllImport("DCSClientDLL.dll", EntryPoint = "DestroiDCSClient", CharSet = CharSet.Ansi)]
		public static extern void DestroiDCSClient(IntPtr dcsClientId);
		[DllImport("DCSClientDLL.dll", EntryPoint = "ChannelDCSClient", CharSet = CharSet.Ansi)]
		public static extern int ChannelDCSClient(IntPtr dcsClientId, string remoteAddress, string channel, string parameters);
		/// <summary>
		/// The argument slots are twelve pairs of a ref text and its int count from ObtemString;
		/// the two ref strings before them carry the service's return value and error text.
		/// </summary>
		[DllImport("DCSClientDLL.dll", EntryPoint = "CallServiceDCSClient", CharSet = CharSet.Ansi)]
		public static extern int CallServiceDCSClient(IntPtr dcsClientId, string service, ref string functionReturn, ref string errorMessage, ref string p1, int n1, ref string p2, int n2, ref string p3, int n3, ref string p4, int n4, ref string p5, int n5, ref string p6, int n6, ref string p7, int n7, ref string p8, int n8, ref string p9, int n9, ref string p10, int n10, ref string p11, int n11, ref string p12, int n12);
		[DllImport("DCSClientDLL.dll", EntryPoint = "SendFileDCSClient", CharSet = CharSet.Ansi)]
		public static extern int SendFileDCSClient(
			IntPtr dcsClientId, 
			string localFilePath, 
			string fileBox,
			string remoteFileName,
			int fileFlags,
			string compression,
			ref string errorMessage);
		/// <summary>
		/// Same shape as SendFileDCSClient, with the local side named as a destination directory.
		/// </summary>
		[DllImport("DCSClientDLL.dll", EntryPoint = "ReceiveFileDCSClient", CharSet = CharSet.Ansi)]
		public static extern int ReceiveFileDCSClient(
			IntPtr dcsClientId,
			string destinationDirectory,
			string fileBox,
			string remoteFileName,
			int fileFlags,
			string compression,
			ref string errorMessage);
	}
}
