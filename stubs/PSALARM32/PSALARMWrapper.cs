// Replacement for the alarm receiver SDK (PSALARM32 / DmpCsCtCommonLib), which is not available here.
// It listens on a TCP port and turns each message into one alarm callback; socket errors become the
// error callback. The wire format is this replacement's own:
//
//   PSALARM<TAB>timeDate<TAB>channel<TAB>alarmType<TAB>messageID<TAB>messageText<LF>
//   information lines (KEY=VALUE, or [SENDER] lines)<LF>
//   <empty line>                                      (ends the message)
//
// UTF-8, CR before LF allowed; one connection may carry several messages. channel and alarmType are
// decimal; ipaddr is the sender's IPv4 address. A message whose first line does not fit is dropped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DmpCsCtCommonLib;

namespace DmpCsCtCommonLib
{
    /// <summary>One received alarm.</summary>
    public delegate void DELEGATE_ALARM(string timeDate, string ipaddr, int channel, int alarmType, string messageID, string messageText, string information);

    /// <summary>A receiver error (socket error code and text).</summary>
    public delegate void DELEGATE_ERROR(int errorCode, string description);
}

namespace PSALARM32
{
    /// <summary>
    /// Alarm receiver on a TCP port.
    /// </summary>
    public class PSALARMWrapper : IDisposable
    {
        private readonly int _port;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;
        private DELEGATE_ALARM _alarm;
        private DELEGATE_ERROR _error;

        public PSALARMWrapper(int port)
        {
            _port = port;
        }

        public void SetCallbackAlarm(DELEGATE_ALARM callback)
        {
            _alarm = callback;
        }

        public void SetCallbackError(DELEGATE_ERROR callback)
        {
            _error = callback;
        }

        /// <summary>Starts listening (throws when the port cannot be bound).</summary>
        public void Open()
        {
            TcpListener listener = new TcpListener(IPAddress.Any, _port);
            listener.Start();
            _listener = listener;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "PSALARM accept" }.Start();
        }

        /// <summary>Stops listening and drops open connections; may be called from a callback.</summary>
        public void Close()
        {
            TcpListener listener = _listener;
            _listener = null;
            listener?.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }

        public void Dispose()
        {
            Close();
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex)
                {
                    if (_listener == listener)
                    {
                        RaiseError(ex);
                    }
                    return;
                }
                lock (_clients)
                {
                    _clients.Add(client);
                }
                new Thread(() => Receive(listener, client)) { IsBackground = true, Name = "PSALARM receive" }.Start();
            }
        }

        private void Receive(TcpListener listener, TcpClient client)
        {
            try
            {
                string ipaddr = ((IPEndPoint)client.Client.RemoteEndPoint).Address.MapToIPv4().ToString();
                using (StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false)))
                {
                    string header;
                    while ((header = reader.ReadLine()) != null)
                    {
                        if (header.Length == 0)
                        {
                            continue;
                        }
                        StringBuilder information = new StringBuilder();
                        string line;
                        while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                        {
                            information.Append(line).Append('\n');
                        }
                        Deliver(header, ipaddr, information.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                if (_listener == listener)
                {
                    RaiseError(ex);
                }
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
                client.Close();
            }
        }

        private void Deliver(string header, string ipaddr, string information)
        {
            string[] f = header.Split('\t');
            int channel;
            int alarmType;
            if (f.Length != 6 || f[0] != "PSALARM" || !int.TryParse(f[2], out channel) || !int.TryParse(f[3], out alarmType))
            {
                return;
            }
            _alarm?.Invoke(f[1], ipaddr, channel, alarmType, f[4], f[5], information);
        }

        private void RaiseError(Exception ex)
        {
            Exception inner = ex is IOException && ex.InnerException != null ? ex.InnerException : ex;
            int code = inner is SocketException se ? (int)se.SocketErrorCode : -1;
            _error?.Invoke(code, inner.Message);
        }
    }
}
