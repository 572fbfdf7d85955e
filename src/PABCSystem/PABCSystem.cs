/*
 * Script input and output go through the swappable CurrentIOSystem. The console implementation
 * reads whitespace-separated words for numbers and bools, reads a single raw character for char,
 * and reads the rest of the current line for string.
 */
using System;
using System.Globalization;
using System.Text;

namespace PABCSystem
{
	// Подпрограммы ввода-вывода скриптов
	public static class PABCSystem
	{
		// Текущая система ввода-вывода
		public static IOSystem CurrentIOSystem = new IOStandardSystem();
		
		// Запись значения и перевода строки
		public static void Writeln(object obj)
		{
			// The value and the line break go through the same CurrentIOSystem, so replacing it
			// redirects both.
			CurrentIOSystem.write(obj);
			CurrentIOSystem.writeln();
		}
		
		// Очистка остатка строки ввода
		public static void Readln()
		{
			CurrentIOSystem.readln();
		}
	}
	
	// Ввод-вывод через консоль
	public class IOStandardSystem : IOSystem
	{
		// Считывание очередного слова, пропуская пробельные символы
		private static string ReadWord()
		{
			while (char.IsWhiteSpace((char)Console.In.Peek()))
				Console.In.Read();
			var sb = new StringBuilder();
			// Stops before the next whitespace and leaves it unread, so a following string read
			// still gets the rest of the current line. Empty input makes the word empty, and the
			// Parse calls then throw.
			while (Console.In.Peek() != -1 && !char.IsWhiteSpace((char)Console.In.Peek()))
				sb.Append((char)Console.In.Read());
			return sb.ToString();
		}
		
		public void read(ref int x)
		{
			x = int.Parse(ReadWord());
		}
		
		public void read(ref double x)
		{
			// Parsed with the invariant culture, so "-2.5" is read the same way in every locale.
			x = double.Parse(ReadWord(), CultureInfo.InvariantCulture);
		}
		
		public void read(ref char x)
		{
			// Takes the next raw character without skipping whitespace; in the console test, this
			// returns the space that remains after readln.
			x = read_symbol();
		}
		
		// Считывание остатка строки
		public void read(ref string x)
		{
			// After a word read, the rest of the line starts with the separator, e.g. " rest of
			// line".
			x = Console.In.ReadLine();
		}
		
		public void read(ref byte x)
		{
			x = byte.Parse(ReadWord());
		}
		
		public void read(ref sbyte x)
		{
			x = sbyte.Parse(ReadWord());
		}
		
		public void read(ref short x)
		{
			x = short.Parse(ReadWord());
		}
		
		public void read(ref ushort x)
		{
			x = ushort.Parse(ReadWord());
		}
		
		public void read(ref uint x)
		{
			x = uint.Parse(ReadWord());
		}
		
		public void read(ref long x)
		{
			x = long.Parse(ReadWord());
		}
		
		public void read(ref ulong x)
		{
			x = ulong.Parse(ReadWord());
		}
		
		public void read(ref float x)
		{
			x = float.Parse(ReadWord(), CultureInfo.InvariantCulture);
		}
		
		public void read(ref bool x)
		{
			x = bool.Parse(ReadWord());
		}
		
		public int peek()
		{
			return Console.In.Peek();
		}
		
		public char read_symbol()
		{
			return (char)Console.In.Read();
		}
		
		public void readln()
		{
			Console.In.ReadLine();
		}
		
		public void write(object obj)
		{
			Console.Out.Write(obj);
		}
		
		public unsafe void write(void* p)
		{
			Console.Out.Write((IntPtr)p);
		}
		
		public void writeln()
		{
			Console.Out.WriteLine();
		}
	}
}
