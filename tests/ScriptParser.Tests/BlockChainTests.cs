/*
 * Builds small blocks from helper constructors and compares the joined text of GetBlockChain with
 * expected strings. Further tests check which references GCheckCanUnwrapJumpCall_If accepts.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

using EpExpr;
using ExprParser;
using ExprParser_implementation______;
using StmParser;
using Parser = StmParser_implementation______.StmParser_implementation______;

namespace ScriptParser.Tests
{
	// Сборка цепочек блоков и проверка развёртки переходов
	public class BlockChainTests
	{
		static StmBlock Block(string lbl, params StmBase[] stms)
		{
			var bl = new StmBlock { fname = "Main", lbl = lbl };
			bl.stms.AddRange(stms);
			return bl;
		}
		
		static OptExprBase V(string name)
		{
			return new OptVarExpr(name);
		}
		
		static OptExprBase N(double d)
		{
			return new OptLiteralExpr(d);
		}
		
		static OptExprBase Op(OptExprBase e1, ArithOp op, OptExprBase e2)
		{
			return new OptArithExpr(op, e1, e2);
		}
		
		static ExprStm Set(string vname, OptExprBase e)
		{
			return new ExprStm(vname, new OptExprWrapper(e), null, null);
		}
		
		static OperJumpIf J(string vname)
		{
			// Both targets are null, so each jump ends with "null null" in the expected strings.
			return new OperJumpIf(new OptExprWrapper(V(vname)), comprT.less, new OptExprWrapper(N(3)), new StaticStmBlockRef(null), new StaticStmBlockRef(null));
		}
		
		static string Chain(StmBlock bl, bool allow_final_opt = false)
		{
			return string.Join("; ", Parser.GetBlockChain(bl, allow_final_opt));
		}
		
		[Fact]
		public void ChainSubstitutesThroughCallAndFoldsConstants()
		{
			var end = Block("#End", J("y"));
			var sub = Block("#Sub", Set("y", Op(V("x"), ArithOp.plus, Op(N(2), ArithOp.plus, N(3)))), new OperReturn(), Set("w", N(0)));
			var main = Block("#Main", Set("x", V("a")), new OperConstCall(sub));
			main.next = end;
			// The expected output shows that the call is inlined up to Return and that x is
			// replaced by a inside y. It also shows 2+3 folded to 5 and that the assignment after
			// Return is absent.
			Assert.Equal("y=(a + 5); x=a; JumpIf y < 3 null null", Chain(main));
			Assert.Same(end, main.next);
		}
		
		[Fact]
		public void OverwrittenInputEmitsReplacementOnce()
		{
			// x=a must stay, because a is overwritten before the jump reads x.
			Assert.Equal("x=a; a=5; JumpIf x < 3 null null", Chain(Block("#A", Set("x", V("a")), Set("a", N(5)), J("x"))));
		}
		
		[Fact]
		public void PoppedAssignmentsComeAfterWhatTheyNeed()
		{
			var bl = Block("#A", Set("a", Op(V("b"), ArithOp.plus, V("c"))), Set("x", Op(V("a"), ArithOp.plus, N(1))), Set("z", Op(V("q"), ArithOp.plus, N(1))), J("x"));
			// The assignment a comes before x, which reads it; z, which nothing reads, stays at
			// the end.
			Assert.Equal("a=(b + c); x=(a + 1); z=(q + 1); JumpIf x < 3 null null", Chain(bl));
			
			bl = Block("#B", Set("y", Op(V("x"), ArithOp.plus, N(1))), Set("x", Op(V("z"), ArithOp.mlt, N(2))), J("x"));
			// y reads the old x, so it must come before x is reassigned.
			Assert.Equal("y=(x + 1); x=(z * 2); JumpIf x < 3 null null", Chain(bl));
		}
		
		[Fact]
		public void SingleUseAssignmentFoldsIntoItsConsumerOnHalt()
		{
			var bl = Block("#A", Set("a", Op(V("b"), ArithOp.plus, N(1))), J("a"), new OperHalt(), Set("x", N(1)));
			bl.next = Block("#B");
			// With the final pass allowed, a is read only by the jump and folds into it. Nothing
			// after Halt appears.
			Assert.Equal("JumpIf (b + 1) < 3 null null; Halt", Chain(bl, true));
			// The chain ends at Halt, so next is cleared.
			Assert.Null(bl.next);
		}
		
		[Fact]
		public void AssignmentReadTwiceIsNotFolded()
		{
			var bl = Block("#A", Set("a", Op(V("b"), ArithOp.plus, N(1))), Set("x", Op(V("a"), ArithOp.mlt, V("a"))), Set("y", Op(V("a"), ArithOp.minus, N(1))), new OperJumpIf(new OptExprWrapper(V("x")), comprT.equ, new OptExprWrapper(V("y")), new StaticStmBlockRef(null), new StaticStmBlockRef(null)), new OperHalt());
			// a is read twice by x, so it stays. x and y are each read once, so they fold into the
			// jump.
			Assert.Equal("a=(b + 1); JumpIf (a * a) = (a - 1) null null; Halt", Chain(bl));
		}
		
		[Fact]
		public void ConstantsFoldForEveryOperation()
		{
			var e = Op(Op(Op(N(2), ArithOp.mlt, N(3)), ArithOp.minus, Op(N(8), ArithOp.divide, N(4))), ArithOp.pow, N(2));
			// The trace is ((2*3)-(8/4))^2 = (6-2)^2 = 16, so only the variable b stays unfolded.
			Assert.Equal("x=(16 + b); JumpIf x < 3 null null", Chain(Block("#A", Set("x", Op(e, ArithOp.plus, V("b"))), J("x"))));
		}
		
		[Fact]
		public void LoopsSetTheNextBlock()
		{
			var self = Block("#Self", Set("x", Op(V("x"), ArithOp.plus, N(1))));
			self.next = self;
			// A self-loop leaves next pointing at the block itself.
			Assert.Equal("x=(x + 1)", Chain(self));
			Assert.Same(self, self.next);
			
			var other = Block("#Other");
			var loop = Block("#Loop", Set("y", N(2)));
			loop.next = loop;
			var start = Block("#Start", new OperConstCall(other), new OperConstCall(other), Set("x", N(1)));
			start.next = loop;
			// Only one call to the empty block appears, and the looping block's y=2 is not pulled
			// in; start.next keeps pointing at loop.
			Assert.Equal("Call Main#Other; x=1", Chain(start));
			Assert.Same(loop, start.next);
		}
		
		[Fact]
		public void UnwrapOnlyStaticRefsWithoutCycles()
		{
			var empty = Block("#Empty");
			var caller = Block("#Caller", new OperConstCall(empty));
			var self = Block("#Self");
			self.stms.Add(new OperConstCall(self));
			Assert.True(Parser.GCheckCanUnwrapJumpCall_If(new List<StmBlock>(), new StaticStmBlockRef(caller)));
			// The caller is rejected because its callee is already in the block list.
			Assert.False(Parser.GCheckCanUnwrapJumpCall_If(new List<StmBlock> { empty }, new StaticStmBlockRef(caller)));
			Assert.False(Parser.GCheckCanUnwrapJumpCall_If(new List<StmBlock>(), new StaticStmBlockRef(self)));
			Assert.False(Parser.GCheckCanUnwrapJumpCall_If(new List<StmBlock>(), new DynamicStmBlockRef(new OptExprWrapper(new OptVarExpr("s", true)))));
		}
	}
}
