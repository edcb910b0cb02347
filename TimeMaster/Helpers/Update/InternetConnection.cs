using System.Net.NetworkInformation;

namespace TimeMaster.Helpers.Update
{
    public static class InternetConnection
    {
        /// <summary>
        /// Whether any network connection is up.
        /// </summary>
        public static bool CheckConnection
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
