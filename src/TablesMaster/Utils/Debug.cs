/*
 * Exposes log, whose empty body discards every message passed to it.
 */
using System.Diagnostics;

namespace PelriRia.TablesMaster.Utils
{
    public static class Debug
    {
        public static void log(string msg)
        {
        }
    }
}
