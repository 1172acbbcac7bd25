using NetFramework;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;

class Encoder
{
    public static string EncodeMD5(string code, string code_type = "UTF-8")
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] data = System.Text.Encoding.GetEncoding(code_type).GetBytes(code);

            byte[] hash = md5.ComputeHash(data);

            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sBuilder.Append(hash[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }

    public static string EncodeBase64(string code, string code_type = "UTF-8")
    {
        string encode = "";
        byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
        try
        {
            encode = System.Convert.ToBase64String(bytes);
        }
        catch
        {
            encode = code;
        }
        return encode;
    }
}
