/*
 * A statement model. Labelled blocks hold ordered statement lists and a next link, and references
 * point at a block either directly or through a name expression. Each statement exposes its
 * expressions through GetAllExprs. FindVarUsages filters those that read a variable, and
 * DoesRewriteVar tells whether the statement assigns one.
 */
using System.Collections.Generic;
using System.Linq;

using ExprParser;

namespace StmParser
{
	// Скрипт, которому принадлежат блоки
	public class Script
	{
	}
	
	// Блок операторов с меткой
	public class StmBlock
	{
		public string fname;
		
		public string lbl;
		
		public Script scr;
		
		public StmBlock next;
		
		public List<StmBase> stms = new List<StmBase>();
		
		public override string ToString()
		{
			// For example, "Main" and "#Other" give "Main#Other", the form that Call prints.
			return fname + lbl;
		}
	}
	
	// Ссылка на блок
	public abstract class StmBlockRef
	{
	}
	
	// Ссылка на известный заранее блок
	public class StaticStmBlockRef : StmBlockRef
	{
		public StmBlock bl;
		
		public StaticStmBlockRef(StmBlock bl)
		{
			this.bl = bl;
		}
		
		public override string ToString()
		{
			// The tests build jumps with null targets, which print as "null".
			return bl == null ? "null" : bl.ToString();
		}
	}
	
	// Ссылка на блок, имя которого вычисляется при выполнении
	public class DynamicStmBlockRef : StmBlockRef
	{
		public OptExprWrapper s;
		
		public DynamicStmBlockRef(OptExprWrapper s)
		{
			this.s = s;
		}
		
		public override string ToString()
		{
			return s.ToString();
		}
	}
	
	// Переход или вызов
	public interface IJumpCallOper
	{
	}
	
	// Базовый класс оператора
	public abstract class StmBase
	{
		public StmBlock bl;
		
		public Script scr;
		
		// Все выражения оператора
		public virtual IEnumerable<OptExprWrapper> GetAllExprs()
		{
			yield break;
		}
		
		// Выражения, читающие переменную vn
		public IEnumerable<OptExprWrapper> FindVarUsages(string vn)
		{
			// Variable names are gathered afresh from each expression tree on every call, and
			// numeric and string names both count.
			return GetAllExprs().Where(e => e.n_vars_names.Contains(vn) || e.s_vars_names.Contains(vn));
		}
		
		// Перезаписывает ли оператор переменную vn
		public virtual bool DoesRewriteVar(string vn)
		{
			return false;
		}
		
		// Поверхностная копия в блоке bl
		public StmBase Copy(StmBlock bl)
		{
			// The copy is shallow: it shares expression wrappers with the original, so optimizing
			// or substituting in one also changes the other.
			var res = (StmBase)MemberwiseClone();
			res.bl = bl;
			return res;
		}
	}
	
	// Присваивание
	public class ExprStm : StmBase
	{
		public string vname;
		
		public OptExprWrapper e;
		
		public ExprStm(string vname, OptExprWrapper e, StmBlock bl, Script scr)
		{
			this.vname = vname;
			this.e = e;
			this.bl = bl;
			this.scr = scr;
		}
		
		public override IEnumerable<OptExprWrapper> GetAllExprs()
		{
			yield return e;
		}
		
		public override bool DoesRewriteVar(string vn)
		{
			// Only the assignment target counts; other statement kinds use the base answer, false.
			return vn == vname;
		}
		
		public override string ToString()
		{
			return vname + "=" + e;
		}
	}
	
	// Возврат из блока
	public class OperReturn : StmBase
	{
		public override string ToString()
		{
			return "Return";
		}
	}
	
	// Остановка скрипта
	public class OperHalt : StmBase
	{
		public override string ToString()
		{
			return "Halt";
		}
	}
	
	// Вызов известного заранее блока
	public class OperConstCall : StmBase, IJumpCallOper, IFileRefStm
	{
		public StmBlock CalledBlock;
		
		public OperConstCall(StmBlock CalledBlock)
		{
			this.CalledBlock = CalledBlock;
		}
		
		public IEnumerable<StmBlockRef> GetRefs()
		{
			// Returns a new reference object on each enumeration.
			yield return new StaticStmBlockRef(CalledBlock);
		}
		
		public override string ToString()
		{
			return "Call " + CalledBlock;
		}
	}
	
	// Переход на ref1, если e1 compr e2, иначе на ref2
	public class OperJumpIf : StmBase, IJumpCallOper, IFileRefStm
	{
		public OptExprWrapper e1;
		
		public comprT compr;
		
		public OptExprWrapper e2;
		
		public StmBlockRef ref1;
		
		public StmBlockRef ref2;
		
		public OperJumpIf(OptExprWrapper e1, comprT compr, OptExprWrapper e2, StmBlockRef ref1, StmBlockRef ref2)
		{
			this.e1 = e1;
			this.compr = compr;
			this.e2 = e2;
			this.ref1 = ref1;
			this.ref2 = ref2;
		}
		
		public override IEnumerable<OptExprWrapper> GetAllExprs()
		{
			yield return e1;
			yield return e2;
			// A dynamic target's name expression is yielded too, so usages of a variable include
			// block names computed from it.
			foreach (var r in GetRefs())
				if (r is DynamicStmBlockRef dr)
					yield return dr.s;
		}
		
		public IEnumerable<StmBlockRef> GetRefs()
		{
			yield return ref1;
			yield return ref2;
		}
		
		public override string ToString()
		{
			// The integer value of compr picks the sign character; the tests show less printing as
			// "<" and equ printing as "=".
			return "JumpIf " + e1 + " " + " =<>"[(int)compr] + " " + e2 + " " + ref1 + " " + ref2;
		}
	}
}
