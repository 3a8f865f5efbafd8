using System;

namespace MethodicDescriptionLib.Attributes
{
	/// <summary>
	/// Условие, при котором действует тип обязательности заполнения
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ConstraintConditionsAttribute : Attribute
	{
		public string Condition { get; set; }
	}
}
