// Stand-in for the maker's PelriRia.Licensing library and its licence server. It always refuses:
// LoadLicense gives no licence, no key activates, and no key is made here.
using System;

namespace PelriRia.Licensing
{
    public enum LicenseType { TRIAL, ACTIVATED }

    public class MlLicense
    {
        public LicenseType LicenseType { get; private set; }
        public int ActivityDays { get; private set; }
    }

    public class DefaultLicenseProvider
    {
        public DefaultLicenseProvider(string shortName, string title, Guid productId, Guid cryptId, string version,
            int trialPeriod, byte[] key, DateTime created, string homepage, string purchasePage)
        {
            TrialPeriod = trialPeriod;
        }

        public int TrialPeriod { get; private set; }
    }

    public static class MlLicenseManager
    {
        public static DefaultLicenseProvider LicenseProvider { get; private set; }

        public static void Init(DefaultLicenseProvider provider)
        {
            LicenseProvider = provider;
        }

        /// <summary>The licence server refuses: there is never a licence.</summary>
        public static MlLicense LoadLicense()
        {
            return null;
        }

        /// <summary>The licence server refuses every key.</summary>
        public static bool Activate(string key)
        {
            return false;
        }
    }

    public static class XorHelper
    {
        /// <summary>Not a decoder: it gives the empty GUID's text, so that new Guid(...) runs.</summary>
        public static string uncrypt(byte[] data, byte key, byte salt)
        {
            return Guid.Empty.ToString();
        }
    }
}
