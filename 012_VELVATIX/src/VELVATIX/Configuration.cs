/*
 * Holds a named configuration record with its service count and creation time, all set by the
 * constructor and still changeable through public setters.
 */
using System;
using System.Data.SQLite;

namespace VELVATIX
{
    public class Configuration
    {
        public string Name { get; set; }
        public int ServiceCount { get; set; }
        public DateTime CreatedTime { get; set; }
        public Configuration(string name, int servicecount, DateTime created)
        {
            this.Name = name;
            this.ServiceCount = servicecount;
            this.CreatedTime = created;
        }
    }
}
