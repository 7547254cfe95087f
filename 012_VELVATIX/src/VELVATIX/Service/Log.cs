/*
 * Keeps tile statistics (three per-source tile counters, an accumulated time, and client request
 * details) and reports changes to subscribers through INotifyPropertyChanged. Each setter stores
 * its field, then raises PropertyChanged for itself and for any derived property that reads it, so
 * listeners refresh totals even though those properties have no setters. Events fire on every
 * assignment, even when the value is unchanged.
 */
namespace VELVATIX.Service
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public class Log : INotifyPropertyChanged
    {
        /// <summary>
        /// Derived sum of the three per-source counters with no backing field, so each counter
        /// setter announces its change. For example, 3 dynamic, 2 memcached and 5 file-cache tiles
        /// give 10.
        /// </summary>
        public long OutputTileCountTotal
        {
            get
            {
                return this.OutputTileCountDynamic + this.OutputTileCountMemcached + this.OutputTileCountFileCache;
            }
        }

        public long OutputTileCountDynamic
        {
            get
            {
                return this.outputTileCountDynamic;
            }

            set
            {
                this.outputTileCountDynamic = value;
                this.RaisePropertyChanged(() => this.OutputTileCountDynamic);
                this.RaisePropertyChanged(() => this.OutputTileCountTotal);
            }
        }

        public long OutputTileCountMemcached
        {
            get
            {
                return this.outputTileCountMemcached;
            }

            set
            {
                this.outputTileCountMemcached = value;
                this.RaisePropertyChanged(() => this.OutputTileCountMemcached);
                this.RaisePropertyChanged(() => this.OutputTileCountTotal);
            }
        }

        public long OutputTileCountFileCache
        {
            get
            {
                return this.outputTileCountFileCache;
            }

            set
            {
                this.outputTileCountFileCache = value;
                this.RaisePropertyChanged(() => this.OutputTileCountFileCache);
                this.RaisePropertyChanged(() => this.OutputTileCountTotal);
            }
        }

        public double OutputTileTotalTime
        {
            get
            {
                return this.outputTileTotalTime;
            }

            set
            {
                this.outputTileTotalTime = value;
                this.RaisePropertyChanged(() => this.OutputTileTotalTime);
                this.RaisePropertyChanged(() => this.SPT);
            }
        }

        /// <summary>
        /// Total time divided by the total tile count, then by 1000; for example, a time of 20000
        /// over 10 tiles gives 2. The division is floating point because the time is a double, so
        /// zero tiles yield NaN or infinity rather than an exception.
        /// </summary>
        public double SPT
        {
            get
            {
                return this.OutputTileTotalTime / this.OutputTileCountTotal / 1000;
            }
        }

        public List<string> RequestedIPs
        {
            get
            {
                return this.requestedIPs;
            }

            // Only replacing the whole list raises a change; adding items to the existing list
            // raises nothing.
            set
            {
                this.requestedIPs = value;
                this.RaisePropertyChanged(() => this.RequestedIPs);
            }
        }

        public string LastRequestClientIP
        {
            get
            {
                return this.lastRequestClientIP;
            }

            set
            {
                this.lastRequestClientIP = value;
                this.RaisePropertyChanged(() => this.LastRequestClientIP);
            }
        }

        public int RequestedClientCounts
        {
            get
            {
                return this.requestedClientCounts;
            }

            set
            {
                this.requestedClientCounts = value;
                this.RaisePropertyChanged(() => this.RequestedClientCounts);
            }
        }

        public Log()
        {
            // Starts with an empty list so readers never get null; no handler can be attached yet,
            // so the raised event reaches no one.
            this.RequestedIPs = new List<string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Reads the property name from a lambda such as () =&gt; this.SPT, so the name is checked
        /// by the compiler instead of being a string.
        /// </summary>
        private void RaisePropertyChanged<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            if (this.PropertyChanged == null)
            {
                return;
            }

            // A lambda whose body is not a plain member access is silently ignored and raises no
            // event.
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                return;
            }

            this.PropertyChanged(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
        }

        private long outputTileCountDynamic;
        private long outputTileCountMemcached;
        private long outputTileCountFileCache;
        private double outputTileTotalTime;
        private List<string> requestedIPs;
        private string lastRequestClientIP;
        private int requestedClientCounts;
    }
}
