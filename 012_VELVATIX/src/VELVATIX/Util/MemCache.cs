/*
 * Holds a WPF converter that shows an enum by its name, and a class that manages a memcached
 * connection pool, client and server process. Setting IsActived raises the instance
 * PropertyChanged event and the static IsActivedChanged event in turn. InvalidateServiceMemcache
 * looks a port and service up in PortRegistry and stamps the service with a timestamp key.
 * Shutdown stops the pool, then the process, then clears the active flag and the client. Messages,
 * sleep lengths and comparison values are read from the IntConstants and StringResources tables by
 * offset.
 */
using App.Holders;
using log4net;
using Memcached.ClientLibrary;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Data;

namespace VELVATIX.Util
{
    [ValueConversion(typeof(Enum), typeof(string))]
    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not an Enum throws InvalidCastException here, and a null value
            // throws on the ToString call.
            return ((Enum)value).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
    public class MemCache : INotifyPropertyChanged
    {
        #region memcached
        private bool _IsActived;
        public bool IsActived
        {
            get { return _IsActived; }
            // Both events fire on every assignment, even when the value is the same.
            set
            {
                _IsActived = value;
                NotifyPropertyChanged(StringResources.ReadString(5818));

                if (IsActivedChanged != null)
                    IsActivedChanged(this, new IsActivedChangedEventArgs(_IsActived));
            }
        }

        public delegate void IsActivedChangedEventHandler(object sender, IsActivedChangedEventArgs e);
        public class IsActivedChangedEventArgs : EventArgs
        {
            public IsActivedChangedEventArgs(bool b) { NewValue = b; }

            public bool NewValue { get; set; }
        }

        private SockIOPool _pool;
        private Process _MemcachedProcess;
        private string _memcachedexefilename;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemcachedClient _Client;
        public MemcachedClient Client { get { return _Client; } set { _Client = value; } }

        /// <summary>
        /// The event is static, so its subscribers hear about every MemCache instance and must tell
        /// instances apart by sender.
        /// </summary>
        public static event IsActivedChangedEventHandler IsActivedChanged;

        /// <summary>
        /// メモリキャッシュサーバー起動確認
        /// </summary>
        public string InvalidateServiceMemcache(int port, string servicename)
        {
            // The bool is turned into 1 or 0 and compared with the table value at offset 1800. A
            // match returns that message instead of touching the registry.
            if ((PortRegistry.Ports.ContainsKey(port) ? 1 : 0) == IntConstants.ReadInt32(1800))
                return StringResources.ReadString(5837);
            // This lookup needs the port to be in PortRegistry.Ports, since the indexer throws
            // KeyNotFoundException for a missing key.
            if ((PortRegistry.Ports[port].Host.Services.ContainsKey(servicename) ? 1 : 0) == IntConstants.ReadInt32(1804))
                return string.Concat(StringResources.ReadString(5999), port.ToString(), StringResources.ReadString(6092));
            // The key is the year followed by two-digit month, day, hour (0 to 23) and minute and
            // second, all in local time.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(DateTime.Now.Year);
            stringBuilder.Append(DateTime.Now.Month.ToString("00"));
            stringBuilder.Append(DateTime.Now.Day.ToString("00"));
            stringBuilder.Append(DateTime.Now.Hour.ToString("00"));
            stringBuilder.Append(DateTime.Now.Minute.ToString("00"));
            stringBuilder.Append(DateTime.Now.Second.ToString("00"));
            // Parts are zero-padded to two digits, so month 1 with day 11 and month 11 with day 1
            // give "0111" and "1101". The key only changes once per second.
            PortRegistry.Ports[port].Host.Services[servicename].MemcachedValidKey = stringBuilder.ToString();
            // An empty string means success, and any other result is a message for the caller.
            return string.Empty;
        }
        /// <summary>
        /// キャッシュの全データ消去
        /// </summary>
        public void FlushAll()
        {
            // This throws NullReferenceException after Shutdown, because Shutdown sets _Client to
            // null.
            _Client.FlushAll();
        }

        public void Shutdown()
        {
            if (_pool != null)
                _pool.Shutdown();
            _pool = null;
            if (_MemcachedProcess != null)
            {
                // The process must have been started with redirected standard input, or
                // StandardInput throws InvalidOperationException. Each command is followed by a
                // pause whose length comes from the constant table.
                _MemcachedProcess.StandardInput.WriteLine(_memcachedexefilename + StringResources.ReadString(6095));
                Thread.Sleep(IntConstants.ReadInt32(1808));
                _MemcachedProcess.StandardInput.WriteLine(StringResources.ReadString(5677));
                Thread.Sleep(IntConstants.ReadInt32(1812));
                _MemcachedProcess.Dispose();
            }
            _MemcachedProcess = null;
            // This assignment runs even when nothing was active, so calling Shutdown a second time
            // raises both change events again.
            IsActived = IntConstants.ReadInt32(1816) != 0;
            if (_Client != null)
            {
                // The cache is flushed before the reference is dropped.
                _Client.FlushAll();
                _Client = null;
            }
        }

        #endregion memcached

        #region INoyifypropertychanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers, this does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INoyifypropertychanged
    }
}
