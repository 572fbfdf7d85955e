using System.Windows.Forms;
using System.Numerics;

namespace PABCSystem // Класс, реализующий подпрограммы PT-Builder
{
	/// <summary>
	/// Console input and output used by scripts; each read overload fills the variable passed by
	/// reference with the next value of that type.
	/// </summary>
	public interface IOSystem
	{
		#region Методы/Methods
	
		void read(ref int x); // Считывание целочисленной переменной
		
		void read(ref double x); // Считывание вещественной переменной
	
		void read(ref char x); // Считывание символьной переменной
	
		void read(ref string x); // Считывание строковой переменной
	
		void read(ref byte x); // Считывание переменной типа byte
		
		void read(ref sbyte x); // Считывание переменной типа sbyte
	
		void read(ref short x); // Считывание переменной типа short
	
		void read(ref ushort x); // Считывание переменной типа ushort
	
		void read(ref uint x); // Считывание переменной типа uint
	
		void read(ref long x); // Считывание переменной типа long
	
		void read(ref ulong x); // Считывание переменной типа ulong
	
		void read(ref float x); // Считывание переменной типа single
	
		void read(ref bool x); // Считывание логической переменной
		
		/// <summary>
		/// Looks at the next input code without consuming it, so a later read still gets the same
		/// character.
		/// </summary>
		int peek(); // Считывание целого числа
		
		char read_symbol(); // Считывание символа
	
		/// <summary>
		/// Discards whatever is left on the current input line, so the next read starts on a fresh
		/// line.
		/// </summary>
		void readln(); // Очистка остатка строки консольного ввода и переход на следующую строку
	
		void write(object obj); // Запись значения переменной на консоль
		
		/// <summary>
		/// Unsafe because it takes a raw pointer; callers must be compiled with unsafe code
		/// enabled.
		/// </summary>
		unsafe void write(void* p); // Запись значения указателя на консоль
		
		void writeln(); // Запись перевода строки на консоль
		#endregion
		
	}
}
