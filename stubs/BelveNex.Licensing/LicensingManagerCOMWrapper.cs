// STAND-IN for the maker's licensing engine (BelveNex.Licensing.LicensingManagerCOMWrapper), which can't be had here.
// It reports no licence (a LicenseKeyInfo with nothing enabled) and refuses every key and every trial it is asked for.
// Only a test's own call to SetReportedLicenseKeyInfo may change what it reports; the program never calls it.
using BelveNex.Constructs.v11.Licensing;

namespace BelveNex.Licensing
{
    public class LicensingManagerCOMWrapper
    {
        private static LicenseKeyInfo s_Reported = null;

        public static void SetReportedLicenseKeyInfo(LicenseKeyInfo theLicenseKeyInfo)
        {
            s_Reported = theLicenseKeyInfo;
        }

        public void GetLicenseKeyInfo(out LicenseKeyInfo theLicenseKeyInfo)
        {
            theLicenseKeyInfo = s_Reported ?? new LicenseKeyInfo();
        }

        public bool ApplyLicenseKey(string LicenseKey, out string ErrorText)
        {
            ErrorText = "The license key was refused by the licensing engine.";
            return false;
        }

        public bool GetTrialLicenseKey(out string TrialLicenseKey, out string ErrorText)
        {
            TrialLicenseKey = string.Empty;
            ErrorText = "No trial license is available from the licensing engine.";
            return false;
        }
    }
}
