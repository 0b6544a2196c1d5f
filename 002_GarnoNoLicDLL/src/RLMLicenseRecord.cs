namespace RLMLicenseAPI
{
    public struct RLMLicenseRecord
    {
        public RLMLicense.LicensedProducts m_product;
        public RLMLicense.LicenseType m_type;
        public RLMLicense.ASPLevels m_aspLevel;
        public int m_TotalLicenses;
        public int m_CurrentlyUsedLicenses;
        public int m_maxRoamDays;
        public string m_LicenseVersion;
        public int m_daysLeftToLicenseExpire;
        public bool m_bIsRoam;
    };
}
