/*
 * Holds static helpers: a platform id, a device id hash, an AES round trip whose key and IV come
 * from a file name, and an MD5 hex digest. ClientSystem.UUID feeds device strings plus the game
 * tag into Md5.GetMd5. Aes.En and Aes.De both run the name through Iv to get the same pair of
 * 16-character strings, so text encrypted for one name can only be read back with that same name.
 * Encrypt returns Base64 and Decrypt expects it.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/**
* 全局的常用公共接口api接口设置模块
*/
public static class GC_Utility
{
    /**
	 * 系统相关的信息
	 * 系统类别id参数，系统设备参数，系统版本号参数
     * 系统类别id，1:IOS,2:Android,3:Editor
	 * ----------------------------------------*/
    internal static class ClientSystem{

        public const int Iphone = 1;
        public const int Android = 2;
        public const int Editor = 3;
		/// <summary>
		/// -1 only means not yet set; the first Platform call stores Android (2), so as shown every
		/// call returns 2 and the Iphone and Editor ids are never produced here.
		/// </summary>
		private static int m_Platform = -1;
		public static int Platform(){
            if (m_Platform == -1)
            {
                m_Platform = ClientSystem.Android;
            }
            return m_Platform;
		}
        /// <summary>
        /// 获取以字符串形式返回设备唯一ID
        /// 32位十六进制的 MD5 字符串
        /// </summary>
        /// <returns></returns>
        public static string UUID()
        {
            // The four strings are joined with no separator before hashing, so the result is 32
            // lowercase hex characters that stay the same for the same device and game tag; a
            // different game tag gives a different id.
            return GC_Utility.Md5.GetMd5(SystemInfo.deviceModel + SystemInfo.deviceName + SystemInfo.deviceUniqueIdentifier + GC.Config.gameTag);
        }

        public static void Print()
        {
            Debug.Log(
         "当前系统基础信息：" +
         "\n设备模型：" + SystemInfo.deviceModel +
         "\n设备名称：" + SystemInfo.deviceName +
         "\n设备类型：" + SystemInfo.deviceType +
         "\n设备唯一标识符：" + SystemInfo.deviceUniqueIdentifier +
         "\n显卡标识符：" + SystemInfo.graphicsDeviceID +
         "\n显卡设备名称：" + SystemInfo.graphicsDeviceName +
         "\n显卡厂商：" + SystemInfo.graphicsDeviceVendor +
         "\n显卡厂商ID:" + SystemInfo.graphicsDeviceVendorID +
         "\n显卡支持版本:" + SystemInfo.graphicsDeviceVersion +
         "\n显存（M）：" + SystemInfo.graphicsMemorySize +
         "\n显卡像素填充率(百万像素/秒)，-1未知填充率：" + SystemInfo.graphicsPixelFillrate +
         "\n显卡支持Shader层级：" + SystemInfo.graphicsShaderLevel +
         "\n支持最大图片尺寸：" + SystemInfo.maxTextureSize +
         "\nnpotSupport：" + SystemInfo.npotSupport +
         "\n操作系统：" + SystemInfo.operatingSystem +
         "\nCPU处理核数：" + SystemInfo.processorCount +
         "\nCPU类型：" + SystemInfo.processorType +
         "\nsupportedRenderTargetCount：" + SystemInfo.supportedRenderTargetCount +
         "\nsupports3DTextures：" + SystemInfo.supports3DTextures.ToString() +
         "\nsupportsAccelerometer：" + SystemInfo.supportsAccelerometer.ToString() +
         "\nsupportsComputeShaders：" + SystemInfo.supportsComputeShaders.ToString() +
         "\nsupportsGyroscope：" + SystemInfo.supportsGyroscope.ToString() +
         "\nsupportsImageEffects：" + SystemInfo.supportsImageEffects.ToString() +
         "\nsupportsInstancing：" + SystemInfo.supportsInstancing.ToString() +
         "\nsupportsLocationService：" + SystemInfo.supportsLocationService.ToString() +
         "\nsupportsRenderTextures：" + SystemInfo.supportsRenderTextures.ToString() +
         "\nsupportsRenderToCubemap：" + SystemInfo.supportsRenderToCubemap.ToString() +
         "\nsupportsShadows：" + SystemInfo.supportsShadows.ToString() +
         "\nsupportsSparseTextures：" + SystemInfo.supportsSparseTextures.ToString() +
         "\nsupportsStencil：" + SystemInfo.supportsStencil +
         "\nsupportsVertexPrograms：" + SystemInfo.supportsVertexPrograms.ToString() +
         "\nsupportsVibration：" + SystemInfo.supportsVibration.ToString() +
         "\n内存大小：" + SystemInfo.systemMemorySize);
        }
    }
    /**
	 * Aes加解密处理器
	 * 加密的偏移量假，加密的秘钥假
	 * -----------------------------------*/
    internal static class Aes{
        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="text"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string En(string text, string file)
        {
            // Iv returns the name-derived slice first and the table-mapped string second, and
            // Encrypt takes (key, iv), so s[0] becomes the AES key and s[1] the IV; De passes them
            // the same way, which is what lets it reverse En.
            string[] s = Iv(file);
            return Encrypt(text, s[0], s[1]);
        }
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="text"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string De(string text, string file)
        {
            string[] s = Iv(file);
            return Decrypt(text, s[0], s[1]);
        }

        private static string[] Iv(string file)
        {
            // Five copies of the name are joined and 16 characters are taken from index 2, so the
            // name needs at least 4 characters or Substring throws. Example: "abcd" gives
            // "abcdabcdabcdabcdabcd" and the slice "cdabcdabcdabcdab".
            string Iv = (file + file + file + file + file).Substring(2, 16);
            string r = "0123456789abcdefghijklmnopqrstuvwxyz-._%$#@";
            string m = "KEY_TABLE_PLACEHOLDER_0123456789abcdefghijklmnopqrstuvwxyzAB";
            string Key = "";
            for (int i = 0; i < 16; i++)
            {
                // Each slice character is lowercased and located in r, and the character at the
                // same position in m is appended. A character missing from r, such as a space,
                // gives index -1 and Substring throws, so any name that gets through yields two
                // 16-character ASCII strings.
                Key += m.Substring(r.IndexOf((Iv.Substring(i, 1)).ToLower(), System.StringComparison.Ordinal), 1);
            }
            return new string[] { Iv, Key };
        }
        public static string Encrypt(string toEncrypt, string key, string iv)
        {
            // Key and IV are the UTF-8 bytes of the strings; the IV must be exactly 16 bytes, and
            // the key 16, 24 or 32.
            byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(key);
            byte[] ivArray = System.Text.Encoding.UTF8.GetBytes(iv);
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.IV = ivArray;
            rDel.Mode = CipherMode.CBC;
            // Zeros padding fills the last block with zero bytes and adds none when the length is
            // already a multiple of 16; for example 5 UTF-8 bytes become one 16-byte block, 24
            // Base64 characters.
            rDel.Padding = PaddingMode.Zeros;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        public static string Decrypt(string toDecrypt, string key, string iv)
        {
            byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(key);
            byte[] ivArray = System.Text.Encoding.UTF8.GetBytes(iv);
            // Input that is not valid Base64 makes FromBase64String throw FormatException before
            // any decryption happens.
            byte[] toEncryptArray = System.Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.IV = ivArray;
            rDel.Mode = CipherMode.CBC;
            rDel.Padding = PaddingMode.Zeros;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            // The zero padding is cut off the decoded text.
            return System.Text.Encoding.UTF8.GetString(resultArray).TrimEnd('\0');
        }
    }
    /**
	 * Md5加签名处理器
	 * 
	 * -----------------------------------*/
    internal static class Md5{
        public static string GetMd5(string str)
        {
            byte[] bytes = new UTF8Encoding().GetBytes(str);
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(bytes);

            string ret = "";
            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes lowercase hex padded to two digits, e.g. 10 gives "a" then
                // "0a", so the 16-byte digest yields exactly 32 characters and the final PadLeft
                // changes nothing.
                ret += System.Convert.ToString(hash[i], 16).PadLeft(2, '0');
            }

            return ret.PadLeft(32, '0'); ;
        }
    }
}
