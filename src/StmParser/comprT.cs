using ExprParser;
using StmParser;

namespace StmParser
{
	//Класс оператора сравнения
	public enum comprT
	{
		/// <summary>
		/// Values start at one, so a zeroed comprT matches no operator.
		/// </summary>
		equ = 1, // =
		less = 2, // <
		more = 3, // >
	}
}
