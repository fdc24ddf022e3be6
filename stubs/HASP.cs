/*
 * Stand-in for the Aladdin HASP (Sentinel) dongle API, a vendor device driver that can't be had here.
 * Only the members HASP/HASPService.cs calls; it reports that no key is attached.
 */
namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7
    }

    public class HaspFeature
    {
        public static readonly HaspFeature Default = new HaspFeature();

        public static HaspFeature FromFeature(int feature)
        {
            return new HaspFeature();
        }
    }

    public class Hasp
    {
        public const string KeyInfo = "<haspformat format=\"keyinfo\"/>";

        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Logout()
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }
    }
}
