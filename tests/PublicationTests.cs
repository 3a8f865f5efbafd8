/*
 * Tests barcode publication: BarcodeConfiguration turns a list of typed values into fixed-size
 * barcodes ending in a check digit, GetValues reads them back, and Code128 encodes a string into
 * bar-font characters. The Values helper fixes the value order the barcode tests rely on: methodic
 * id, optional ordinals, a date, then a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MethodicDescriptionLib.Enums;
using MethodicDescriptionLib.Publication;
using Xunit;

namespace MethodicDescriptionLib.Tests
{
	public class PublicationTests
	{
		/// <summary>
		/// Callers pass only the ordinals, and the id 457, the date and "LOT42" are always placed
		/// around them.
		/// </summary>
		static List<BarcodeValue> Values(params BarcodeValue[] ordinals)
		{
			var values = new List<BarcodeValue> { new BarcodeValue(457L, BarcodeValueSystemType.MethodicId) };
			values.AddRange(ordinals);
			values.Add(new BarcodeValue(new DateTime(2027, 6, 30)));
			values.Add(new BarcodeValue("LOT42"));
			return values;
		}

		[Fact]
		public void Barcodes_GiveBackTheirValuesAndEndWithTheirCheckDigit()
		{
			var barcodes = new BarcodeConfiguration { BarcodeSize = 13 }.GenerateBarcodesAlt(Values(new BarcodeValue(12.5), new BarcodeValue(0.004))).ToList();

			// The indexes below follow the order Values builds, so the two ordinals sit at 1 and
			// 2.
			var values = BarcodeConfiguration.GetValues(barcodes, 2);

			Assert.All(barcodes, o => Assert.Equal(13, o.Length));
			Assert.All(barcodes, o => Assert.Equal(BarcodeConfiguration.BarcodeControlSum10(o.Substring(0, 12)).ToString(), o.Substring(12)));
			Assert.Equal(3, BarcodeConfiguration.BarcodeControlSum10("12"));
			Assert.Equal(457L, values[0].Value);
			Assert.Equal(12.5, (double)values[1].Value, 9);
			Assert.Equal(0.004, (double)values[2].Value, 9);
			Assert.Equal(new DateTime(2027, 6, 30), values[3].Value);
			// The name comes back padded, so its trailing spaces are trimmed before comparing.
			Assert.Equal("LOT42", ((string)values[4].Value).TrimEnd());
		}

		[Fact]
		public void Barcodes_RejectIncompleteAndTooLongValues()
		{
			var configuration = new BarcodeConfiguration { BarcodeSize = 13 };
			var incomplete = Values();
			// Dropping the last entry removes the name.
			incomplete.RemoveAt(incomplete.Count - 1);

			// ToList forces enumeration, so an error raised while the sequence is read still
			// happens inside the lambda.
			Assert.Throws<ArgumentException>(() => configuration.GenerateBarcodesAlt(incomplete).ToList());
			// An eleven-digit ordinal must be rejected for a 13-character barcode.
			Assert.Throws<ArgumentException>(() => configuration.GenerateBarcodesAlt(Values(new BarcodeValue(12345678901.0))).ToList());
			var tooLongName = Values();
			tooLongName[tooLongName.Count - 1] = new BarcodeValue("SERIE-12345");
			Assert.Throws<ArgumentException>(() => configuration.GenerateBarcodesAlt(tooLongName).ToList());
			// A name written in non-Latin letters is rejected as well.
			tooLongName[tooLongName.Count - 1] = new BarcodeValue("ЛОТ-4242");
			Assert.Throws<ArgumentException>(() => configuration.GenerateBarcodesAlt(tooLongName).ToList());
		}

		[Fact]
		public void Code128_EncodesStartFnc1DigitPairsChecksumAndStop()
		{
			// Start C, FNC1, "12", "34", code B, "5", checksum (105 + 102 + 2*12 + 3*34 + 4*100 + 5*21) % 103 = 14, stop.
			var expected = new byte[] { 210, 207, 12 + 32, 34 + 32, 205, (byte)'5', 14 + 32, 211 };

			// Code page 28591 is ISO-8859-1, which maps each char below 256 to a byte of the same
			// value, so the expected bytes match the char codes directly.
			Assert.Equal(expected, Encoding.GetEncoding(28591).GetBytes(Code128.Encode("12345")));
		}

		[Fact]
		public void Code128_RejectsEmptyInputAndControlCharacters()
		{
			Assert.Throws<ArgumentException>(() => Code128.Encode(""));
			var error = Assert.Throws<ArgumentException>(() => Code128.Encode("A\tB"));
			// Tab is character 9, and the message reports that code.
			Assert.Contains("invalid character 9", error.Message);
			Assert.ThrowsAny<ArgumentException>(() => Code128.Encode("ЛОТ1"));
		}
	}
}
