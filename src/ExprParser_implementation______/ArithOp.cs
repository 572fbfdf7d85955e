using PABCSystem;
using LocaleData;

namespace ExprParser_implementation______ 
{
	// Виды математических бинарных операций
	public enum ArithOp
	{
		/// <summary>
		/// Zero marks the absence of an operation; the real operators start at one.
		/// </summary>
		none = 0,
		plus = 1, // +
		minus = 2, // -
		mlt = 3, // *
		divide = 4, // div
		pow = 5, // pow
	};
}
