/*
 * Expression tree nodes: constants, variables and binary arithmetic. ReplaceVar puts another
 * subtree in place of a variable without copying it. Optimize folds constant operands bottom-up.
 * CollectVars sorts variable names into numeric and string sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using ExprParser;
using ExprParser_implementation______;

namespace EpExpr
{
	// Константа: число double или строка
	public class OptLiteralExpr : OptExprBase, IOptSimpleExpr
	{
		/// <summary>
		/// Holds a double or a string; GetResType reports its runtime type, and ToString casts
		/// anything that is not a string to double.
		/// </summary>
		public object res;
		
		public OptLiteralExpr(object res)
		{
			this.res = res;
		}
		
		public override Type GetResType()
		{
			return res.GetType();
		}
		
		public override OptExprBase ReplaceVar(string vn, OptExprBase oe)
		{
			return this;
		}
		
		public override string ToString()
		{
			if (res is string s)
				return "\"" + s + "\"";
			// The invariant culture keeps the decimal point as '.', so 2.5 prints as "2.5" in any
			// locale.
			return ((double)res).ToString(CultureInfo.InvariantCulture);
		}
	}
	
	// Переменная
	public class OptVarExpr : OptExprBase, IOptSimpleExpr
	{
		public string name;
		
		/// <summary>
		/// Decides both the reported result type and which of the two sets CollectVars adds the
		/// name to.
		/// </summary>
		public bool is_str;
		
		public OptVarExpr(string name, bool is_str = false)
		{
			this.name = name;
			this.is_str = is_str;
		}
		
		public override Type GetResType()
		{
			return is_str ? typeof(string) : typeof(double);
		}
		
		public override OptExprBase ReplaceVar(string vn, OptExprBase oe)
		{
			// Returns oe itself, so the same node can end up in several trees.
			return name == vn ? oe : this;
		}
		
		public override void CollectVars(HashSet<string> nvn, HashSet<string> svn)
		{
			(is_str ? svn : nvn).Add(name);
		}
		
		public override string ToString()
		{
			return name;
		}
	}
	
	// Бинарная арифметическая операция
	public class OptArithExpr : OptExprBase
	{
		public ArithOp op;
		
		public OptExprBase e1;
		
		public OptExprBase e2;
		
		public OptArithExpr(ArithOp op, OptExprBase e1, OptExprBase e2)
		{
			this.op = op;
			this.e1 = e1;
			this.e2 = e2;
		}
		
		public override Type GetResType()
		{
			return typeof(double);
		}
		
		// Замена в операндах на месте
		public override OptExprBase ReplaceVar(string vn, OptExprBase oe)
		{
			// The operands are reassigned in place, so every holder of this node sees the
			// substitution.
			e1 = e1.ReplaceVar(vn, oe);
			e2 = e2.ReplaceVar(vn, oe);
			return this;
		}
		
		// Вычисление операции над двумя числовыми константами
		public override OptExprBase Optimize()
		{
			// Children are folded first, so nested constants fold in one pass: ((2*3)-(8/4))^2
			// becomes (6-2)^2 and then 16.
			e1 = e1.Optimize();
			e2 = e2.Optimize();
			// Folds only when both sides are now double constants; a string literal or any
			// variable leaves the node unchanged.
			if (!(e1 is OptLiteralExpr l1 && l1.res is double a && e2 is OptLiteralExpr l2 && l2.res is double b))
				return this;
			switch (op)
			{
				case ArithOp.plus: return new OptLiteralExpr(a + b);
				case ArithOp.minus: return new OptLiteralExpr(a - b);
				case ArithOp.mlt: return new OptLiteralExpr(a * b);
				// This is double division, so dividing by zero yields infinity or NaN rather than
				// throwing.
				case ArithOp.divide: return new OptLiteralExpr(a / b);
				case ArithOp.pow: return new OptLiteralExpr(Math.Pow(a, b));
			}
			return this;
		}
		
		public override void CollectVars(HashSet<string> nvn, HashSet<string> svn)
		{
			e1.CollectVars(nvn, svn);
			e2.CollectVars(nvn, svn);
		}
		
		public override string ToString()
		{
			// The integer value of op picks the sign character; the tests show plus, minus and mlt
			// printing as +, - and *.
			return "(" + e1 + " " + " +-*/^"[(int)op] + " " + e2 + ")";
		}
	}
}
