/*
 * Runs a Windows service that hosts the Authentication type over a .NET Remoting TCP channel on
 * port 56661 and keeps that endpoint alive. The constructor builds the channel, OnStart registers
 * it, and two threading timers then drive the work. One timer periodically calls IsAlive through
 * the service's own endpoint and re-registers the channel when that call fails. The other runs the
 * agents SDK setup and retries after failures. The fields _isRunning, _countErrors and the timers
 * are shared state between these timer callbacks and the start and stop handlers.
 */
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.ServiceProcess;
using System.Threading;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;
using tormeTro.Host.Antares.Application.Agents;

namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper
{
  public class Service : ServiceBase
  {
    #region Fields

    private bool _isRunning;
    /// <summary>
    /// Counts failed restart attempts so that only the first two are written to the event log; a
    /// successful restart in the exception path resets it to zero.
    /// </summary>
    private int _countErrors;
    /// <summary>
    /// Built once in the constructor and reused by every register, unregister and restart cycle.
    /// </summary>
    private TcpChannel _serverChannel;
    /// <summary>
    /// Health-check timer; RestartRemoting pauses and reschedules it.
    /// </summary>
    private Timer _timer;
    private Timer _timerAgentSdkSetup;
    private readonly Logger _logger;
    private global::tormeTro.Host.Antares.Application.Interfaces.IAgentsSdkManager _agentsSdkManager;
    private System.ComponentModel.IContainer components;

    #endregion Fields

    #region Constructors

    public Service()
    {
      this.InitializeComponent();

      this._logger = Logger.GetLogger(LogType.AuthenticatorHelper);

      try
      {
        this._isRunning = false;

        BinaryServerFormatterSinkProvider serverSinkProvider = new BinaryServerFormatterSinkProvider();
        // Low filter level limits which types the binary formatter will deserialize for incoming
        // calls.
        serverSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;

        BinaryClientFormatterSinkProvider clientSinkProvider = new BinaryClientFormatterSinkProvider();

        IDictionary properties = new Hashtable();
        properties["port"] = 56661;
        properties.Add("portName", "JalvaTec.tormeTro.Host.Service.AuthenticatorHelper");
        properties.Add("authorizedGroup", "Everyone");
        properties.Add("exclusiveAddressUse", false);
        // rejectRemoteRequests accepts connections only from the local machine.
        properties.Add("rejectRemoteRequests", true);

        this._serverChannel = new TcpChannel(properties, clientSinkProvider, serverSinkProvider);
      }
      catch (Exception ex)
      {
        // A failure here leaves _serverChannel unset, and OnStart then logs its own error when
        // registration fails.
        WriteLogInEventVwr("Erro ao iniciar serviço (construtor): " + ex.Message + "\r\n" + ex.StackTrace, EventLogEntryType.Error);
      }
    }

    // Not an OnStart overload: mono-service looks OnStart up by name, and a second one makes that lookup ambiguous.
    public void StartInConsole()
    {
      OnStart(null);
      // Blocks the calling thread forever, because OnStart only schedules timer callbacks and
      // returns.
      System.Threading.Thread.Sleep(Timeout.Infinite);
    }

    protected override void OnStart(string[] args)
    {

      try
      {
        _agentsSdkManager = new AgentsSdkManager(null);
        // The first setup runs 10 seconds after start, then every 12 hours, unless a failure
        // reschedules it.
        _timerAgentSdkSetup = new Timer(AntaresAgentSdkSetup, new object(), TimeSpan.FromSeconds(10), TimeSpan.FromHours(12));
      }
      catch (Exception ex)
      {
        _logger.Info($"{ServiceName}: {ex}");
      }

      try
      {
        ChannelServices.RegisterChannel(this._serverChannel, false);
        // SingleCall creates a new Authentication instance for each incoming call.
        RemotingConfiguration.RegisterWellKnownServiceType(typeof(Authentication), "UserAuthenticationRemoting", WellKnownObjectMode.SingleCall);
        this._isRunning = true;
        // Runs one health check right away instead of waiting for the first timer tick.
        TimerElapsed(null);
      }
      catch (Exception ex)
      {
        WriteLogInEventVwr("Erro ao iniciar serviço (onstart): " + ex.Message + "\r\n" + ex.StackTrace, EventLogEntryType.Error);
      }

      TimerCallback tcb = TimerElapsed;
      // The first tick comes after 60 seconds, then one every 60 minutes; RestartRemoting shortens
      // this to a one-minute period.
      this._timer = new Timer(tcb, null, TimeSpan.FromSeconds(60), TimeSpan.FromMinutes(60));
    }

    protected override void OnStop()
    {
      try
      {
        // Unregisters only when the service thinks it is running and the channel is still
        // registered, and ignores any error during shutdown.
        if (this._isRunning)
          if (ChannelServices.GetChannel(_serverChannel.ChannelName) is IChannel serverChannel)
          {
            _serverChannel.StopListening(null);
            ChannelServices.UnregisterChannel(serverChannel);
            this._isRunning = false;
          }
      }
      catch
      {
      }
    }

    #endregion Constructors

    #region Methods

    // The function executes at intervals set by the Timer object
    private void TimerElapsed(object state)
    {
      try
      {
        // Gets a proxy to this process's own endpoint, so IsAlive makes a real round trip through
        // the TCP channel.
        var signIn = (Authentication)Activator.GetObject(
          typeof(Authentication),
          "tcp://localhost:56661/UserAuthenticationRemoting");
        bool alive = signIn.IsAlive();

        if (!alive)
        {
          this._isRunning = false;
          RestartRemoting();
        }
        else
        {
          this._isRunning = true;
        }
      }
      catch (Exception ex)
      {
        string msgError = "O serviço de autenticação perdeu o link de comunicação: " + ex.Message;

        this._isRunning = false;
        try
        {
          RestartRemoting();
          this._isRunning = true;
          this._countErrors = 0;
        }
        catch (Exception ex2)
        {
          this._isRunning = false;

          // With _countErrors at 0 and then 1, the first two failures are logged; from the third
          // on they stay silent until a restart succeeds.
          if (this._countErrors < 2)
          {
            msgError += "\r\n" + "Tentativa de reiniciar falhou: " + ex2.Message;
            WriteLogInEventVwr(msgError, EventLogEntryType.Error);
            this._countErrors++;
          }
        }
      }
    }

    private void RestartRemoting()
    {
      // Passing -1 for both values stops the health timer, so no tick can start a second restart
      // while this one is running.
      this._timer.Change(-1, -1);
      try
      {
        // Errors while tearing down are ignored, so re-registration is always attempted.
        if (ChannelServices.GetChannel(_serverChannel.ChannelName) is IChannel serverChannel)
        {
          _serverChannel.StopListening(null);
          ChannelServices.UnregisterChannel(serverChannel);
          this._isRunning = false;
        }
      }
      catch
      {
      }

      ChannelServices.RegisterChannel(this._serverChannel, false);
      RemotingConfiguration.RegisterWellKnownServiceType(typeof(Authentication), "UserAuthenticationRemoting", WellKnownObjectMode.SingleCall);

      this._serverChannel.StartListening(null);
      this._isRunning = true;

      // From now on the health check runs every minute.
      this._timer.Change(TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
    }

    private static void WriteLogInEventVwr(string message, EventLogEntryType type)
    {
      // Logging failures are swallowed, so this never throws into the catch blocks that call it.
      try
      {
        EventLog appLog = new EventLog { Source = "tormeTroHost AuthenticatorHelper" };
        appLog.WriteEntry(message, type);
      }
      catch
      {
      }
    }

    private void AntaresAgentSdkSetup(object context)
    {
      try
      {
        _agentsSdkManager.Setup();
      }
      catch (Exception ex)
      {
        WriteLogInEventVwr(ex.Message, EventLogEntryType.Error);
        // Nova tentativa em 5 minutos no caso de falha
        _timerAgentSdkSetup.Change(TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(5));
      }
    }

    #endregion Methods

    #region Service Designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    ///
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      ServiceName = "tormeTro.Host.AuthenticatorHelper";
    }

    #endregion Service Designer
  }
}
