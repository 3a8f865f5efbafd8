// Stand-in for DeviceManager, the maker's device manager: only the members MethodicDescriptionLib uses.
using System.Collections.Generic;
using DeviceDriverLib;

namespace DeviceManager
{
	public static class DeviceModelManager
	{
		/// <summary>
		/// The device models the host program registers.
		/// </summary>
		public static readonly List<DeviceModel> DeviceModels = new List<DeviceModel>();
	}
}
