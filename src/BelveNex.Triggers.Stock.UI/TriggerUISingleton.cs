using BelveNex.Constructs.v11;
using BelveNex.Constructs.v11.Licensing;

namespace BelveNex.Triggers.Stock.UI
{
    /// <summary>
    /// Knows which stock trigger types the current licence enables.
    /// </summary>
    public class TriggerUISingleton
    {
        #region Members

        private static readonly TriggerUISingleton m_Instance = new TriggerUISingleton();
        private LicenseKeyInfo m_LicenseKeyInfo = null;

        #endregion

        #region Properties

        public static TriggerUISingleton Instance
        {
            get { return m_Instance; }
        }

        #endregion

        #region Methods

        public void SetTriggerLicensing(LicenseKeyInfo theLicenseKeyInfo)
        {
            m_LicenseKeyInfo = theLicenseKeyInfo;
        }

        /// <summary>
        /// A trigger type is active only when the licence info last given enables it.
        /// </summary>
        public bool IsTriggerConstructActive(TriggerType theTriggerType)
        {
            LicenseKeyInfo theLicenseKeyInfo = m_LicenseKeyInfo;
            return theLicenseKeyInfo != null
                && theLicenseKeyInfo.IsKeyValid
                && theLicenseKeyInfo.LicensedTriggerTypes.Contains(theTriggerType);
        }

        #endregion
    }
}
