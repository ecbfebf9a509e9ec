/*
 * Shows a full-screen text area listing device, graphics, operating system, processor and
 * feature-support values from Unity's SystemInfo, rebuilt on every OnGUI call.
 */
using UnityEngine;

public class ZZSystemInfo : MonoBehaviour
{
	void OnGUI ()
	{
		string str = string.Empty;
		str += "\n deviceModel:" + SystemInfo.deviceModel;
		str += "\n deviceName:" + SystemInfo.deviceName;
		str += "\n deviceType:" + SystemInfo.deviceType;
		str += "\n deviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier;
		// Lines holding only a space separate the groups of values.
		str +="\n ";
		str += "\n graphicsDeviceID:" + SystemInfo.graphicsDeviceID;
		str += "\n graphicsDeviceName:" + SystemInfo.graphicsDeviceName;
		str += "\n graphicsDeviceVendor:" + SystemInfo.graphicsDeviceVendor;
		str += "\n graphicsMemorySize:" + SystemInfo.graphicsMemorySize;
		str += "\n graphicsPixelFillrate:" + SystemInfo.graphicsPixelFillrate;
		str += "\n graphicsShaderLevel:" + SystemInfo.graphicsShaderLevel;
		str +="\n ";
		str += "\n operatingSystem:" + SystemInfo.operatingSystem;
		str += "\n processorType:" + SystemInfo.processorType;
		str += "\n processorCount:" + SystemInfo.processorCount;
		str +="\n ";
		str += "\n supportedRenderTargetCount:" + SystemInfo.supportedRenderTargetCount;
		str += "\n supports3DTextures:" + SystemInfo.supports3DTextures;
		str += "\n supportsComputeShaders:" + SystemInfo.supportsComputeShaders;
		str += "\n supportsShadows:" + SystemInfo.supportsShadows;

		
		// The area is inset 10 pixels from each screen edge; its returned text is discarded and
		// the string is rebuilt on each call, so any edits typed into the box are lost.
		GUI.TextArea (new Rect(10,10,Screen.width -20  ,Screen.height-20 ), str);
		


	}
}
