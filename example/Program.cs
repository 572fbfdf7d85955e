/*
 * Builds three blocks by hand and links Main#Start to Main#Other through next. It then checks
 * whether a static reference to Main#Start can be unwrapped and prints each statement of the chain
 * built from it.
 */
using System;
using System.Collections.Generic;

using EpExpr;
using ExprParser;
using ExprParser_implementation______;
using StmParser;
using StmParser_implementation______;

// Пример: блоки строятся в коде, затем собираются в одну цепочку
class Program
{
	static void Main()
	{
		// Loads the parsing texts first; a console test expects this call to print nothing when
		// the locale file is present.
		StmParser_implementation______.StmParser_implementation______.LoadParsingLocale();
		
		var main = new StmBlock { fname = "Main", lbl = "#Start" };
		var sub = new StmBlock { fname = "Main", lbl = "#Sub" };
		var other = new StmBlock { fname = "Main", lbl = "#Other" };
		// Through next, the chain can continue from main into other's statements; the first
		// block-chain test checks the same layout.
		main.next = other;
		
		// x = a; Call Sub
		main.stms.Add(new ExprStm("x", new OptExprWrapper(new OptVarExpr("a")), main, null));
		main.stms.Add(new OperConstCall(sub));
		// y = x + (2 * 3); Return
		var sum = new OptArithExpr(ArithOp.plus, new OptVarExpr("x"), new OptArithExpr(ArithOp.mlt, new OptLiteralExpr(2.0), new OptLiteralExpr(3.0)));
		sub.stms.Add(new ExprStm("y", new OptExprWrapper(sum), sub, null));
		sub.stms.Add(new OperReturn());
		// JumpIf y > 10 Main#Start <name>
		var name = new OptExprWrapper(new OptVarExpr("name", true));
		// ref1 names a fixed block, while ref2 takes a block name computed from the string
		// variable name at run time.
		other.stms.Add(new OperJumpIf(new OptExprWrapper(new OptVarExpr("y")), comprT.more, new OptExprWrapper(new OptLiteralExpr(10.0)), new StaticStmBlockRef(main), new DynamicStmBlockRef(name)));
		
		// The block list starts empty. The tests show that a block already in the list, a
		// self-calling block or a dynamic reference each makes this return false.
		var ok = StmParser_implementation______.StmParser_implementation______.GCheckCanUnwrapJumpCall_If(new List<StmBlock>(), new StaticStmBlockRef(main));
		Console.WriteLine("Can unwrap Main#Start: " + ok);
		foreach (var stm in StmParser_implementation______.StmParser_implementation______.GetBlockChain(main, false))
			Console.WriteLine(stm);
	}
}
