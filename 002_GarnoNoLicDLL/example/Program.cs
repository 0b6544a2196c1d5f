using RLMLicenseAPI;
using System;

namespace RLMLicenseExample
{
    /// <summary>Checks out an LP360 licence through RLMLicenseAPI and checks it in again.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string version = args.Length > 0 ? args[0] : "1.0";
            Console.WriteLine("Licence file: " + RLMLicense.GetLicenseFilePath(RLMLicense.LicensedProducts.LP360));
            RLMLicense license = new RLMLicense(RLMLicense.LicensedProducts.LP360);
            try
            {
                license.CheckOutRLMLicense(RLMLicense.LicensedProducts.LP360, version);
                Console.WriteLine("Checked out " + license.GetAuthenticatedProduct() + " " + license.GetAuthenticatedLicenseVersion()
                    + " (" + license.GetAuthenticatedLicenseType() + "), " + license.GetNumberofDaysLeft() + " days left");
                license.CheckInRLMLicense();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
