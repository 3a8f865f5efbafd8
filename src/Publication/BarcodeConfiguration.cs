/*
 * Turns typed values (a methodic id, any number of ordinal numbers, an expiration date and a
 * series name) into a chain of fixed-size numeric barcodes, and parses such a chain back.
 * BuildBarcodes encodes each value as a digit string in Configuration. GenerateBarcodesAlt joins
 * these strings in the order id, ordinals, date, name, and SplitStringToBarcodes cuts the result
 * into chunks, each with an index digit in front and a check digit at the end. GetValues sorts
 * chunks by index, strips the index and check digits and decodes the fields in the same order, so
 * both sides must use the same constants and ordinal count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using MethodicDescriptionLib.Enums;
using System.Text.RegularExpressions;
using System.Globalization;
using DeviceDriverLib;
using System.Xml.Serialization;

namespace MethodicDescriptionLib.Publication
{
    public class BarcodeConfiguration
    {
        /// <summary>
        /// An ordinal is stored as 9 mantissa digits followed by a 3-digit exponent whose first
        /// digit is 1 for a negative exponent and 0 otherwise, so each ordinal takes 12 digits.
        /// </summary>
        public const int OrdinalValueLength = 9;
        public const int OrdinalValuePowLength = 3;
        public const int OrdinalLength = OrdinalValueLength + OrdinalValuePowLength;
        public const int MethodicIdLength = 2;
        public const int SerieNameLength = 10;
        public const int BarcodeIndxLength = 1;
        public const string DateValueFormat = "ddMMyy";
        public const int DateValueLength = 6;

        /// <summary>
        /// Returns the digit that brings the weighted sum to a multiple of 10: appending '0' moves
        /// the last real digit to an even position from the right, which BarcodeControlSum weights
        /// by 3. Example: "12" becomes "120", whose sum is 0·1 + 2·3 + 1·1 = 7, so the result is
        /// (10 − 7) % 10 = 3.
        /// </summary>
        public static int BarcodeControlSum10(string barcode)
        {
            int numbarcodelength = 10;
            return (numbarcodelength - BarcodeControlSum(string.Concat(barcode, '0'))) % numbarcodelength;
        }

        /// <summary>
        /// Weights digits from the right alternately by 1 and 3, starting with 1 on the last
        /// character, and returns the sum modulo 10; int.Parse throws on any non-digit character.
        /// </summary>
        public static int BarcodeControlSum(string barcode)
        {
            int sumimpair = 0;
            int sumpair = 0;
            int length = barcode.Length;
            for (int i = length - 1; i >= 0; i--)
            {
                int y = int.Parse(barcode[i].ToString());
                if ((length - i) % 2 == 0)
                {
                    sumimpair += y;
                }
                else
                {
                    sumpair += y;
                }
            }
            sumimpair *= 3;
            int somme = sumimpair + sumpair;
            int numbarcodelength = 10;
            return somme % numbarcodelength;
        }

        private void BuildBarcodes(ICollection<BarcodeValue> values)
        {
            var numberProviderInfo = CultureInfo.CurrentCulture.NumberFormat;
            // Configuration is replaced on every call and holds one definition per input value, in
            // input order.
            Configuration = new BarcodeValueDefinition[values.Count];
            int i = 0;
            foreach (var value in values)
            {
                Configuration[i] = new BarcodeValueDefinition() { SystemType = value.SystemType };
                switch (value.SystemType)
                {
                    case BarcodeValueSystemType.MethodicId:
                        {
                            // The cast unboxes, so Value must hold a boxed long.
                            long vi = (long)value.Value;
                            // The id's digit count comes first, in two digits: 1234 becomes "04" +
                            // "1234" = "041234".
                            Configuration[i].Barcode = ((UInt32)vi.ToString().Length).ToString("D" + MethodicIdLength) + vi;
                            Configuration[i].Length = Configuration[i].Barcode.Length;

                            break;
                        }

                    case BarcodeValueSystemType.Ordinal:
                        {
                            double vd = (double)value.Value;

                            // The first nonzero digit of a 99-decimal rendering decides how many
                            // decimals are kept, so that at most 9 significant digits remain after
                            // rounding.
                            var regex = new Regex("[1-9]");
                            string vstring = vd.ToString("F" + 99);
                            Match matches = regex.Match(vstring);
                            int pointIndex = vstring.IndexOf(numberProviderInfo.NumberDecimalSeparator);
                            int decimals = 0;
                            // For values whose first significant digit follows the separator,
                            // decimals is set from the last nonzero digit found within 9 digits of
                            // the first one. Otherwise integer digits plus decimals are capped at
                            // 9: 123.456 gives pointIndex 3 and decimals 6.
                            if (pointIndex > 0) if (matches.Index > pointIndex)
                                {
                                    int tmpIndex = matches.Index - 1;
                                    while (matches.Success && (matches.Index - tmpIndex) <= OrdinalValueLength)
                                    {
                                        decimals = matches.Index - 1;
                                        matches = matches.NextMatch();
                                    }
                                }
                                else
                                {
                                    decimals = OrdinalValueLength - pointIndex;
                                    if (decimals < 0) decimals = 0;
                                }

                            vd = Math.Round(vd, decimals);
                            string vds = vd.ToString("F" + decimals);
                            int vcindex = vds.IndexOf(numberProviderInfo.NumberDecimalSeparator);
                            int roundpower = 0;
                            string vsu = vds;
                            if (vcindex >= 0)
                            {
                                // Length minus vcindex also counts the separator, so roundpower is
                                // decimals + 1. Scaling by it turns the rounded value into an
                                // integer: 123.456 with roundpower 7 gives 1234560000.
                                roundpower = vds.Length - vcindex;
                                vsu = long.Parse((vd * Math.Pow(10, roundpower)).ToString()).ToString();
                            }

                            // Trailing zeros are dropped before the 9-digit limit is checked, so
                            // only significant digits count toward it; the mantissa is then padded
                            // back to 9 digits.
                            string vsunit = vsu.TrimEnd('0');
                            if (vsunit.Length > OrdinalValueLength)
                                throw new ArgumentException("number is too long", value.Value.ToString());
                            vsunit = vsunit.PadRight(OrdinalValueLength, '0');

                            // powRest makes mantissa × 10^powRest equal the value: for 123.456,
                            // strinratio is 10 − 9 = 1 and powRest is 1 − 7 = −6, with mantissa
                            // 123456000.
                            int strinratio = vsu.Length - vsunit.Length;
                            int powRest = strinratio - roundpower;
                            // The exponent is written in two digits. A minus sign becomes the
                            // leading 1, and otherwise a 0 is put in front, so −6 becomes "106"
                            // and the barcode is "123456000106".
                            string roundPow = powRest.ToString("".PadLeft(OrdinalValuePowLength - 1, '0'));
                            if (powRest < 0) roundPow = roundPow.Replace('-', '1');
                            else roundPow = "0" + roundPow;
                            Configuration[i].Barcode = vsunit + roundPow;

                            Configuration[i].Length = OrdinalLength;
                            break;
                        }

                    case BarcodeValueSystemType.ExpirationOn:
                        {
                            Configuration[i].Barcode = ((DateTime)value.Value).ToString(DateValueFormat);
                            Configuration[i].Length = DateValueFormat.Length;
                            break;
                        }

                    case BarcodeValueSystemType.SerieName:
                        {
                            // The name is padded with spaces to 10 UTF-8 bytes, and each byte
                            // becomes three decimal digits. Example: "AB" gives "065066" and then
                            // eight "032", which is 30 digits.
                            string vstring = (string)value.Value;
                            // The limit counts UTF-8 bytes, not characters, so characters that
                            // take several bytes reduce how many fit.
                            int byteCount = Encoding.UTF8.GetByteCount(vstring);

                            if (byteCount > SerieNameLength)
                                throw new ArgumentException("name is too long", vstring);

                            byte[] charValue = Encoding.UTF8.GetBytes(vstring.PadRight(vstring.Length + SerieNameLength - byteCount));
                            StringBuilder sb = new StringBuilder();
                            foreach (byte v in charValue)
                            {
                                sb.Append(String.Format("{0:000}", (int)v));
                            }
                            Configuration[i].Length = sb.Length;
                            Configuration[i].Barcode = sb.ToString();
                            break;
                        }
                }
                i++;
            }
        }
        /// <summary>
        /// Holds only the definitions from the most recent BuildBarcodes call.
        /// </summary>
        protected BarcodeValueDefinition[] Configuration { get; private set; }
        public int BarcodeSize { get; set; }
        public string BarcodePrinter { get; set; }
        /// <summary>
        /// Each barcode's total length comes from the BarcodeSize property.
        /// </summary>
        public IEnumerable<string> GenerateBarcodesAlt(ICollection<BarcodeValue> values)
        {
            return GenerateBarcodesAlt(values, BarcodeSize);
        }

        public IEnumerable<string> GenerateBarcodesAlt(ICollection<BarcodeValue> values, int barcodeSize)
        {
            // This method is an iterator, so encoding and the completeness check run only when
            // enumeration starts, and their exceptions appear in the caller's loop rather than at
            // the call.
            BuildBarcodes(values);
            BarcodeValueDefinition idatedef = Configuration.FirstOrDefault(o => o.SystemType == BarcodeValueSystemType.MethodicId);
            var ordinals = Configuration.Where(o => o.SystemType == BarcodeValueSystemType.Ordinal);
            BarcodeValueDefinition exdatedef = Configuration.FirstOrDefault(o => o.SystemType == BarcodeValueSystemType.ExpirationOn);
            BarcodeValueDefinition snamedef = Configuration.FirstOrDefault(o => o.SystemType == BarcodeValueSystemType.SerieName);
            // One id, one date and one name are required. If a type appears more than once, only
            // its first value is used, while every ordinal is included in input order.
            if (idatedef == null || exdatedef == null || snamedef == null) throw new ArgumentException("incomplete barcode info");
            StringBuilder ordinalsStr = new StringBuilder();
            ordinalsStr.Append(idatedef.Barcode);
            foreach (BarcodeValueDefinition ordinal in ordinals)
                ordinalsStr.Append(ordinal.Barcode);
            // This field order must match the order in which GetValues decodes.
            ordinalsStr.Append(exdatedef.Barcode).Append(snamedef.Barcode);
            foreach (string barcode in SplitStringToBarcodes(ordinalsStr.ToString(), barcodeSize, ""))
                yield return barcode;
        }

        private static IEnumerable<string> SplitStringToBarcodes(string namebarcode, int barcodesize, string appendStr)
        {
            // bi is the data capacity of one barcode after one index digit and one check digit are
            // reserved: a barcode size of 13 leaves 11 data digits.
            int bi = barcodesize - BarcodeIndxLength - 1 - appendStr.Length;
            bool flag = true;
            for (int index = 1; flag; ++index)
            {
                string str;
                // The last chunk is padded with zeros to full width. When the data length is an
                // exact multiple of bi, one more barcode holding only padding zeros is still
                // produced.
                if (namebarcode.Length < bi)
                {
                    str = namebarcode.PadRight(bi, '0');
                    flag = false;
                }
                else
                {
                    str = namebarcode.Substring(0, bi);
                    namebarcode = namebarcode.Remove(0, bi);
                }
                // Indices start at 1. The check digit covers the index and the data together.
                str = appendStr + index.ToString("D" + BarcodeIndxLength) + str;
                str = str + BarcodeControlSum10(str);
                yield return str;
            }
        }

        public static BarcodeValue[] GetValues(IEnumerable<string> barcodeList, int ordinalcount)
        {
            SortedDictionary<int, string> concatBarcodes = new SortedDictionary<int, string>();
            int innerPrefix = 0;
            foreach (string bar in barcodeList)
            {
                if (!String.IsNullOrEmpty(bar))
                {
                    // The data width comes from the first non-empty barcode, so all barcodes are
                    // expected to be the same length. The first character is read as the index,
                    // and the trailing check digit is dropped without being checked.
                    if (innerPrefix == 0)
                        innerPrefix = bar.Length - BarcodeIndxLength - 1;
                    // The sorted dictionary restores index order whatever order the barcodes
                    // arrive in; a repeated index makes Add throw.
                    concatBarcodes.Add(int.Parse(bar.Substring(0, 1)), bar.Substring(1, innerPrefix));
                }
            }

            StringBuilder sbConcatBarcodes = new StringBuilder();
            foreach (string bar in concatBarcodes.Values)
            {
                sbConcatBarcodes.Append(bar);
            }
            BarcodeValue[] result = new BarcodeValue[ordinalcount + 3];
            string concatBarcodesStr = sbConcatBarcodes.ToString();
            int idlength = int.Parse(concatBarcodesStr.Substring(0, 2));
            int index = 0;
            concatBarcodesStr = concatBarcodesStr.Remove(0, 2);
            // If the id length is 0 or too few digits remain, no id is read and index stays 0, so
            // the loop below starts at slot 0 and reads ordinalcount + 1 ordinals.
            if (idlength > 0 && concatBarcodesStr.Length >= idlength)
            {
                result[index++] = new BarcodeValue(long.Parse(concatBarcodesStr.Substring(0, idlength)),
                    BarcodeValueSystemType.MethodicId);
                concatBarcodesStr = concatBarcodesStr.Remove(0, idlength);
            }
            for (; index < (ordinalcount + 1); index++)
            {
                // When data runs out, the array is returned with its remaining slots null.
                if (concatBarcodesStr.Length < OrdinalLength) return result;

                string ordinalstr = concatBarcodesStr.Substring(0, OrdinalLength);
                concatBarcodesStr = concatBarcodesStr.Remove(0, OrdinalLength);
                var numinit = long.Parse(ordinalstr.Substring(0, OrdinalValueLength));

                // Reverses the ordinal encoding: "123456000106" gives mantissa 123456000, sign
                // digit 1 and exponent 06, so 10^−6 × 123456000 = 123.456.
                var ratiorem = ordinalstr.Substring(OrdinalValueLength, 1).Equals("1");
                var ratioinit = long.Parse(ordinalstr.Substring(OrdinalValueLength + 1));
                if (ratiorem) ratioinit = -ratioinit;

                double odinalvalue = Math.Pow(10, ratioinit) * numinit;
                result[index] = new BarcodeValue(odinalvalue, BarcodeValueSystemType.Ordinal);
            }

            DateTime valueDate;
            string bs = concatBarcodesStr.Substring(0, DateValueLength);
            // Parsed with the invariant culture; a date that fails to parse leaves its slot null,
            // but its six digits are still consumed.
            if (DateTime.TryParseExact(bs, DateValueFormat,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out valueDate))
            {
                result[index] = new BarcodeValue(valueDate, BarcodeValueSystemType.ExpirationOn);
            }

            concatBarcodesStr = concatBarcodesStr.Remove(0, DateValueLength);
            List<byte> charValue = new List<byte>();
            byte i = 0;
            // Reads ten 3-digit groups (i = 0, 3, …, 27), each giving one byte, and returns
            // without a name if fewer digits remain; any zero padding after these 30 digits is
            // ignored.
            do
            {
                if (concatBarcodesStr.Length < (i + 3))
                {
                    return result;
                }
                charValue.Add(byte.Parse(concatBarcodesStr.Substring(i, 3)));
                i += 3;
            } while (i + 3 <= ((SerieNameLength * 3)));
            // The decoded name keeps the space padding added during encoding.
            string lotstr = Encoding.UTF8.GetString(charValue.ToArray());
            // The pre-increment puts the name in the slot after the date's, which is the last
            // slot.
            result[++index] = new BarcodeValue(lotstr, BarcodeValueSystemType.SerieName);

            return result;
        }
    }
}
