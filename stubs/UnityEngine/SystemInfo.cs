// Stand-in for UnityEngine.SystemInfo (no Unity runs here): this machine's values where .NET can tell them; no graphics device and no phone sensors.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public enum NPOTSupport { None, Restricted, Full }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";

        private static string s_DeviceUniqueIdentifier;

        public static string deviceModel
        {
            get
            {
                string product = ReadText("/sys/class/dmi/id/product_name");
                string vendor = ReadText("/sys/class/dmi/id/sys_vendor");
                if (product == null) return unsupportedIdentifier;
                return vendor == null ? product : product + " (" + vendor + ")";
            }
        }

        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        /// <summary>SHA-1 (hex) of /etc/machine-id, or of the machine name where there is none.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceUniqueIdentifier == null)
                {
                    string id = ReadText("/etc/machine-id") ?? Environment.MachineName;
                    s_DeviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
                }
                return s_DeviceUniqueIdentifier;
            }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription + (Environment.Is64BitOperatingSystem ? " 64bit" : " 32bit"); }
        }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static string processorType
        {
            get
            {
                try
                {
                    if (File.Exists("/proc/cpuinfo"))
                    {
                        foreach (string line in File.ReadLines("/proc/cpuinfo"))
                        {
                            if (line.StartsWith("model name", StringComparison.Ordinal) && line.IndexOf(':') > 0)
                                return line.Substring(line.IndexOf(':') + 1).Trim();
                        }
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                // Without /proc/cpuinfo, for example on Windows or macOS, this stub gives the
                // process architecture name, where Unity reports the processor's name.
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

        /// <summary>Megabytes of memory this process may use.</summary>
        public static int systemMemorySize
        {
            // Gives what the GC reports this process may use, which a memory limit can lower.
            // Unity gives the machine's installed memory in megabytes.
            get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        // No graphics device here.
        public static int graphicsDeviceID { get { return 0; } }
        /// <summary>
        /// These values stay fixed whatever hardware the machine has, where Unity reports the
        /// active graphics device.
        /// </summary>
        public static string graphicsDeviceName { get { return "None"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsMemorySize { get { return 0; } }
        /// <summary>-1: unknown.</summary>
        public static int graphicsPixelFillrate { get { return -1; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int maxTextureSize { get { return 0; } }
        public static NPOTSupport npotSupport { get { return NPOTSupport.None; } }
        public static int supportedRenderTargetCount { get { return 0; } }
        public static bool supports3DTextures { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsInstancing { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static bool supportsRenderToCubemap { get { return false; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsSparseTextures { get { return false; } }
        /// <summary>Stencil bits: none.</summary>
        public static int supportsStencil { get { return 0; } }
        public static bool supportsVertexPrograms { get { return false; } }

        // No phone sensors or motors here.
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsVibration { get { return false; } }

        private static string ReadText(string path)
        {
            try
            {
                if (!File.Exists(path)) return null;
                string line = File.ReadAllText(path).Trim();
                return line.Length == 0 ? null : line;
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }
    }
}
