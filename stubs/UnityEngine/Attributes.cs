// Stand-in for the Unity engine: the attributes src uses on scripts and fields.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { this.menuName = menuName; }
		public string menuName { get; private set; }
	}
}
