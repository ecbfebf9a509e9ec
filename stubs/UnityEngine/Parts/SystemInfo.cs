// Stand-in for the Unity engine: SystemInfo (this machine where .NET tells it, else the stand-in device with no graphics device).
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unity also has Unknown, Handheld and Console; this stub keeps only Desktop, at the engine's
	/// value.
	/// </summary>
	public enum DeviceType
	{
		Desktop = 3
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		/// <summary>
		/// Always Desktop, even where Unity would report Handheld or Console.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		// A hash of the machine name, stable on one machine.
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}

		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static string graphicsDeviceVendor { get { return "None"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return -1; } }    // unknown
		public static int graphicsShaderLevel { get { return 0; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }

		public static int supportedRenderTargetCount { get { return 0; } }
		public static bool supports3DTextures { get { return false; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsShadows { get { return false; } }
	}
}
