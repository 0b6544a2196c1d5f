// Stand-in for RLMLicenseCore, the RLM licence client library (Reprise License Manager), which can't be had here.
// It is a licence server's client, so this stand-in always refuses: its handles never reach a checked-out
// licence, it serves no product list, and activation, key info and revoke fail with RLM-style status codes.
// The error texts it writes into the callers' buffers say that no licence server is available.
// rlm_putenv sets the variable it is given; rlm_hostid gives this machine's host id (no licence decision rests on it).
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace RLMLicenseAPI
{
    public static class RLMLicenseCore
    {
        private const int RLM_EL_NO_SERVER = -17;
        private const int RLM_ACT_CANT_CONNECT = -132;
        private const string NO_SERVER = "No license server is available: this RLM client is a stand-in that refuses every license request";

        public static void rlm_putenv(string setting)
        {
            int split = setting.IndexOf('=');
            Environment.SetEnvironmentVariable(setting.Substring(0, split), setting.Substring(split + 1));
        }

        // a handle to an RLM session: it opens, and refuses all that is asked through it
        public static IntPtr rlm_init(string licensePath, string appPath, string license) => Marshal.AllocHGlobal(1);
        public static int rlm_stat(IntPtr handle) => 0;
        public static void rlm_close(IntPtr handle) => Marshal.FreeHGlobal(handle);

        public static void rlm_errstring(IntPtr license, IntPtr handle, byte[] message) => Write(message, NO_SERVER);
        public static void rlm_errstring_num(int status, byte[] message) => Write(message, NO_SERVER + " (RLM status " + status + ")");

        public static IntPtr rlm_products(IntPtr handle, string product, string version) => IntPtr.Zero;
        public static IntPtr rlm_checkout(IntPtr handle, string product, string version, int count) => IntPtr.Zero;
        public static IntPtr rlm_checkout_product(IntPtr handle, IntPtr product, string version, int count) => IntPtr.Zero;
        public static int rlm_license_stat(IntPtr license) => RLM_EL_NO_SERVER;
        public static int rlm_checkin(IntPtr license) => 0;

        // nothing reaches these: no product list is served and no licence is checked out
        public static void rlm_product_first(IntPtr products) => throw NoProducts();
        public static int rlm_product_next(IntPtr products) => throw NoProducts();
        public static int rlm_product_count(IntPtr products) => throw NoProducts();
        public static int rlm_product_current_inuse(IntPtr products) => throw NoProducts();
        public static int rlm_product_thisroam(IntPtr products) => throw NoProducts();
        public static int rlm_product_exp_days(IntPtr products) => throw NoProducts();
        public static int rlm_product_max_roam(IntPtr products) => throw NoProducts();
        public static IntPtr rlm_product_hostid(IntPtr products) => throw NoProducts();
        public static IntPtr rlm_product_name(IntPtr products) => throw NoProducts();
        public static IntPtr rlm_product_options(IntPtr products) => throw NoProducts();
        public static IntPtr rlm_product_ver(IntPtr products) => throw NoProducts();
        public static IntPtr rlm_license_product(IntPtr license) => throw NoProducts();
        public static IntPtr rlm_license_options(IntPtr license) => throw NoProducts();
        public static IntPtr rlm_license_ver(IntPtr license) => throw NoProducts();
        public static int rlm_license_roaming(IntPtr license) => throw NoProducts();
        public static int rlm_license_exp_days(IntPtr license) => throw NoProducts();

        public static IntPtr rlm_act_new_handle(IntPtr handle) => Marshal.AllocHGlobal(1);
        public static int rlm_act_set_handle(IntPtr activationHandle, int what, IntPtr value) => 0;
        public static void rlm_act_destroy_handle(IntPtr activationHandle) => Marshal.FreeHGlobal(activationHandle);

        public static int rlm_activate(IntPtr handle, string url, string key, int count, byte[] license, IntPtr activationHandle) => RLM_ACT_CANT_CONNECT;

        public static int rlm_act_keyinfo(IntPtr handle, string url, string key, byte[] product, byte[] version, ref int dateBased, ref int licenseType,
            byte[] upgradeVersion, ref int count, ref int fulfilled, ref int rehosts, ref int revoked) => RLM_ACT_CANT_CONNECT;

        public static int rlm_act_revoke(IntPtr handle, string url, string product) => RLM_ACT_CANT_CONNECT;

        /// <summary>This machine's host id of the given RLM type: the Ethernet address (type 3); "invalid" for the other types.</summary>
        public static void rlm_hostid(IntPtr handle, int type, byte[] hostid)
        {
            string mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6)
                .Select(n => n.GetPhysicalAddress().ToString().ToLowerInvariant()).FirstOrDefault();
            Write(hostid, type == 3 && mac != null ? mac : "invalid");
        }

        private static Exception NoProducts() => new InvalidOperationException(NO_SERVER);

        private static void Write(byte[] buffer, string text)
        {
            Array.Clear(buffer, 0, buffer.Length);
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            Array.Copy(bytes, buffer, Math.Min(bytes.Length, buffer.Length - 1));
        }
    }
}
