// Plain stand-in for the sign-in service's session key (FT.iNetNet), which can't be had: the lower-case hex MD5
// of "userId|groupId|n".
using System.Security.Cryptography;
using System.Text;

namespace FT.iNetNet
{
    public static class CommonMethods
    {
        public static string GetSessionId(string userId, string groupId, int n)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder key = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(userId + "|" + groupId + "|" + n)))
                    key.Append(b.ToString("x2"));
                return key.ToString();
            }
        }
    }
}
