/*
 * Event arguments carrying one success flag, given at construction and settable afterwards.
 */
namespace VELVATIX.DataSource
{
    using System;

    public class ConvertEventArgs:EventArgs
    {
        public ConvertEventArgs(bool successful)
        {
            Successful = successful;
        }

        public bool Successful { get; set; }
    }
}
