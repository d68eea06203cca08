using System.Security.Cryptography;
using System.Text;

public static class Utilities {
	// The PlayerPrefs key that holds the hash of the saved money.
	public static string moneyVerifyField = "moneyVerify";

	public static string Md5Sum (string strToEncrypt) {
		byte[] hashBytes = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder hashString = new StringBuilder();
		foreach (byte b in hashBytes) {
			hashString.Append(b.ToString("x2"));
		}
		return hashString.ToString();
	}
}
