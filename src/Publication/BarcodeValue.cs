/*
 * Holds barcode definitions (system type, length and barcode text) as plain properties without
 * notification, and barcode values whose system type is inferred from the value's runtime type or
 * given explicitly.
 */
using System;

namespace MethodicDescriptionLib.Publication
{
	public class BarcodeValueDefinition
	{
		MethodicDescriptionLib.Enums.BarcodeValueSystemType systemType;
		int length;
		string barcode;

		public MethodicDescriptionLib.Enums.BarcodeValueSystemType SystemType
		{
			get { return systemType; }
			set { systemType = value; }
		}

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		public string Barcode
		{
			get { return barcode; }
			set { barcode = value; }
		}
	}

	public class BarcodeValue
	{
		/// <summary>
		/// Readonly, so a value and its type are fixed once constructed.
		/// </summary>
		public readonly object Value;
		public readonly MethodicDescriptionLib.Enums.BarcodeValueSystemType SystemType;

		/// <summary>
		/// A string gives SerieName, a DateTime gives ExpirationOn, and anything else, null
		/// included, gives Ordinal; for example, a boxed 5 becomes Ordinal.
		/// </summary>
		public BarcodeValue(object value)
		{
			Value = value;
			if (value is string)
				SystemType = MethodicDescriptionLib.Enums.BarcodeValueSystemType.SerieName;
			else if (value is DateTime)
				SystemType = MethodicDescriptionLib.Enums.BarcodeValueSystemType.ExpirationOn;
			else
				SystemType = MethodicDescriptionLib.Enums.BarcodeValueSystemType.Ordinal;
		}
		public BarcodeValue(object value, MethodicDescriptionLib.Enums.BarcodeValueSystemType systemType)
		{
			Value = value;
			SystemType = systemType;
		}
	}
}
