/*
 * Holds a channel's name and calculation-settings text; each setter stores the value and calls
 * NotifyPropertyChanged, which marks the object changed and notifies listeners.
 */
using System;

namespace MethodicDescriptionLib
{
	public class ChannelSettingsDescription : DescriptionBase, IGuidDescription
	{
		string channelName;
		string calculationSettings;

		System.Guid guid;
		/// <summary>
		/// Guid changes raise no notification and leave IsChanged untouched.
		/// </summary>
		public System.Guid Guid { get { return guid; } set { guid = value; } }

		public string ChannelName
		{
			get { return channelName; }
			set
			{
				channelName = value;
				NotifyPropertyChanged("ChannelName");
			}
		}

		public string CalculationSettings
		{
			get { return calculationSettings; }
			set
			{
				calculationSettings = value;
				NotifyPropertyChanged("CalculationSettings");
			}
		}
	}
}
