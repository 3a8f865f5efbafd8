using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MethodicDescriptionLib.Publication
{
    /// <summary>
    /// Обертка для формирования штрих-кодов, закодированных в кодировке Code128
    /// </summary>
    public class Code128
    {
        /// <summary>
        /// Метод для кодирования строки в Code128
        /// </summary>
        /// <param name="source">Исходная строка</param>
        /// <returns>Закодированная исходная строка</returns>
        public static string Encode(string source)
        {
            if (String.IsNullOrEmpty(source))
            {
                throw new ArgumentException("input string is empty");
            }

            // A non-ASCII character makes GetBytes throw an ArgumentException
            // (EncoderFallbackException) instead of becoming '?'.
            var myEncoder = Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);

            //Самый первый символ - это FNC1 код
            List<byte> myArrayByte = new List<byte>() { 207 };

            //К этому символу добавляем остальные введенные
            myArrayByte.AddRange(myEncoder.GetBytes(source));

            byte checkSum = 0;
            int i = 0;
            int symbol = 0;

            //Проверка входной строки. В строке могут быть введены 
            //практически все символы английского алфавита, 
            //цифры, специальные символы и FNC1
            foreach (byte item in myArrayByte)
            {
                i = item;
                // Only printable ASCII 32..126 passes, plus 203 and 207. The prepended FNC1 at
                // index 0 is always 207.
                if (i < 32 || i > 126)
                {
                    if (i != 203 && i != 207)
                    {
                        throw new ArgumentException(
                        String.Format("Input string has invalid character {0}", i));
                        
                    }
                }
            }

            //Количество байт в строке
            int count = myArrayByte.Count;

            //Если первый символ - это не число, то этот символ попадает в кодировку В
            bool isSymbolB = true;

            //Выделяем массив под Output строку
            List<byte> outputBytes = new List<byte>();

            // This indexes myArrayByte, which holds the FNC1 at index 0, so count is the source
            // length plus one.
            int position = 0;

            //Цикл кодирования. Проходим по каждому символу
            while (position < count)
            {
                //Кодирование в таблице В
                if (isSymbolB)
                {
                    //Если начальный символ число, то для перехода
                    //в В кодировку существует отдельный символ,
                    //а если очередная пара символов - число, то переход 
                    //в С кодировку осуществляться в случае,
                    //если это последняя пара или за этой парой не следует число
                    i = (position == 0 || (position + 2 == count)) ? 3 : 5;

                    //Осуществляем проверку
                    if (position + i < count)
                    {
                        // Scans from position + i back to position. i ends at -1 only if every
                        // byte is a digit or FNC1. If the window runs past the end, the scan is
                        // skipped and i stays non-negative, so table B is kept. At position 0,
                        // indexes 0..3 (FNC1 plus three digits) must qualify.
                        for (; i >= 0; i--)
                        {
                            symbol = myArrayByte[position + i];

                            if ((symbol < 48 || symbol > 57) && symbol != 207)
                            {
                                break;
                            }
                        }
                    }

                    //Если выполняется переключение, то в Output строку 
                    //добавляем символ переключения
                    if (i < 0)
                    {
                        // At position 0 this writes 210 in place of the 209 written when table B
                        // is kept, so the output opens with exactly one of the two.
                        outputBytes.Add(position == 0 ? (byte)210 : (byte)204);

                        //Меняем состояние таблиц
                        isSymbolB = false;
                    }
                    else if (position == 0) outputBytes.Add(209);
                }

                //Кодирование в таблице С
                if (!isSymbolB)
                {
                    //Сложность кодирования в таблице С в том, что для кодирования используются пара символов,
                    //поэтому нужно проверить наш массив на наличие символа FNC1
                    if (myArrayByte[position] == 207)
                    {
                        //Если символ FNC1, то добавляем его и увеличиваем счетчик на 1
                        outputBytes.Add(myArrayByte[position]);
                        position++;
                    }
                    else i = 2;
                    
                    // FNC1 occurs only at index 0, where the table B scan already found the next
                    // three bytes to be digits. There i is -1 and becomes -2, so the pair is
                    // encoded without a second scan. Otherwise i goes from 2 to 1 and both bytes
                    // of the pair are tested.
                    i = i - 1;

                    //Если следующие два символа - цифры, то добавляем в выходную строку пару закодированных цифр
                    if (position + i < count)
                    {
                        // If only one byte is left (position + 1 == count), the scan is skipped
                        // with i = 1, and that lone digit falls back to table B through 205.
                        for (; i >= 0; i--)
                        {
                            //Проверяем, если символ число
                            //Если нет, то переключаем кодировку
                            symbol = myArrayByte[position + i];

                            if (symbol < 48 || symbol > 57)
                            {
                                break;
                            }
                        }
                    }

                    //Если два символа - это цифры, то добавляем в выходную строку 
                    // пару закодированных цифр
                    if (i < 0)
                    {
                        // Two ASCII digits parse to 0..99, e.g. "42" gives 42.
                        symbol = byte.Parse(myEncoder.GetString(new byte[] { myArrayByte[position], myArrayByte[position + 1] }));

                        symbol = (symbol < 95) ? (symbol + 32) : (symbol + 105);

                        outputBytes.Add((byte)symbol);

                        position += 2;
                    }
                    else
                    {
                        // position is not advanced here, so the table B block below encodes this
                        // same byte in the same pass.
                        outputBytes.Add(205);

                        //Таблица меняется
                        isSymbolB = true;
                    }
                }

                //Кодирование в таблице В
                if (isSymbolB)
                {
                    //Не числа кодируются просто с помощью ASCII-таблицы
                    outputBytes.Add(myArrayByte[position]);

                    // In table B each byte is written as itself. Under the mapping at 355, bytes
                    // 32..126 stand for values 0..94.
                    position++;
                }
            }

            //Расчитываем контрольную сумму
            position = 0;
            for ( ; position < outputBytes.Count; position++)
            {
                i = outputBytes[position];

                i = (i < 127) ? (i - 32) : (i - 105);

                //Расчет контрольной суммы
                if (position == 0)
                {
                    // Weight n is the output index, so at index 0 the term position * i is zero.
                    // Setting checkSum here counts the start symbol once.
                    checkSum = (byte)i;
                }

                // Example for Encode("A"): the output is 209, 207, 65, giving values 104, 102 and
                // 33. The sum 104 + 1*102 + 2*33 = 272, and 272 % 103 = 66. The % 103 keeps every
                // step in 0..102, so it fits in a byte.
                checkSum = (byte)((checkSum + position * i) % 103);
            }

            //Получаем последний код контрольной суммы
            checkSum = (byte)((checkSum < 95) ? (checkSum + 32) : (checkSum + 105));

            // The checksum 66 maps to 98 by the same 32/105 rule. Code page 28591 maps each byte
            // 0..255 to the char with the same code, so every output byte becomes exactly one char
            // of the result.
            outputBytes.Add(checkSum);

            //Закрывающий символ
            outputBytes.Add(211);

            //Возвращается строка, закодированная в ISO-8859-1
            return Encoding.GetEncoding(28591).GetString(outputBytes.ToArray());
        }
    }
}
