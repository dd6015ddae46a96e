// Stand-in for GdPicture.NET 10 (GdPicture10.LicenseManager). No key is made or checked here:
// RegisterKEY accepts the call, registers nothing and answers false.
namespace GdPicture10
{
    public class LicenseManager
    {
        public bool RegisterKEY(string key)
        {
            return false;
        }
    }
}
