using System;
using System.Collections.Generic;
using System.Linq;

using ExprParser;
using StmParser;
using SerializationData;

namespace StmParser_implementation______
{
	// Присваивание, ожидающее своего чтения
	public class ExprStmOptContainer
	{
		public ExprStm e;
		
		// Переменные, которые читает выражение
		public string[] used_vars;
		
		// Перезаписал ли следующий оператор одну из них
		public bool overwritten;
		
		public ExprStmOptContainer(ExprStm e)
		{
			this.e = e;
			used_vars = e.e.n_vars_names.Concat(e.e.s_vars_names).ToArray();
		}
		
		// Ожидающие присваивания из lst, которые должны выполниться до poped_by, по порядку
		public static IEnumerable<ExprStmOptContainer> GetVarChain(HashSet<ExprStmOptContainer> done, List<ExprStmOptContainer> lst, StmBase poped_by, Dictionary<ExprStmOptContainer, OptExprWrapper> var_once_used)
		{
			for (int i = 0; i < lst.Count; i++)
			{
				var ec = lst[i];
				if (ec.used_vars.Any(poped_by.DoesRewriteVar))
					ec.overwritten = true;
				var usages = poped_by.FindVarUsages(ec.e.vname).ToArray();
				if (usages.Length == 0 && !ec.overwritten) continue;
				// Повторно встреченное присваивание используется не один раз
				if (done.Contains(ec))
				{
					var_once_used.Remove(ec);
					continue;
				}
				foreach (var need in GetVarChain(done, lst.Take(i).ToList(), ec.e, var_once_used))
					yield return need;
				done.Add(ec);
				if (usages.Length == 1 && !ec.overwritten)
					var_once_used[ec] = usages[0];
				yield return ec;
			}
		}
	}
	
	// Оператор-кандидат цепочки
	public class OptStmCandidate
	{
		public StmBase opt_stm;
		
		// Перезаписывает ли оператор переменную vn
		public bool IsRelevantVar(string vn)
		{
			return opt_stm.DoesRewriteVar(vn);
		}
	}
	
	// Звено цепочки: оператор и присваивания, вытолкнутые перед ним
	public class OptChainLink
	{
		public OptStmCandidate Candidate;
		
		public HashSet<ExprStmOptContainer> PopedVars;
		
		public bool IsPopped(ExprStmOptContainer ec)
		{
			return PopedVars.Contains(ec);
		}
		
		// Перезаписывает ли оператор переменную присваивания
		public bool IsInvalidated(ExprStmOptContainer ec)
		{
			return Candidate.IsRelevantVar(ec.e.vname);
		}
	}
	
	// Начальный блок цепочки
	public class BlockChainSource
	{
		public StmBlock curr;
		
		public BlockChainSource(StmBlock curr)
		{
			this.curr = curr;
		}
	}
	
	// Данные построения цепочки блоков
	public class BlockChainContext
	{
		public BlockChainSource Source;
		
		public Dictionary<StmBlock, OptBlockBackupData> prev_bls;
		
		public HashSet<string> nvn;
		
		public HashSet<string> svn;
		
		public HashSet<string> ovn;
		
		public Func<StmBase, StmBase> opt_proc;
		
		// Свёртка констант и учёт типа присваиваемой переменной
		public StmBase MiniOptimize(StmBase stm)
		{
			foreach (var e in stm.GetAllExprs())
				e.Optimize();
			if (stm is ExprStm es)
			{
				bool is_str = es.e.GetMain().GetResType() == typeof(string);
				(is_str ? svn : nvn).Add(es.vname);
				(is_str ? nvn : svn).Remove(es.vname);
			}
			return stm;
		}
		
		// MiniOptimize и учёт переменных неизвестного типа
		public StmBase FinalOptimize(StmBase stm)
		{
			MiniOptimize(stm);
			foreach (var e in stm.GetAllExprs())
				ovn.UnionWith(e.n_vars_names.Concat(e.s_vars_names).Where(vn => !nvn.Contains(vn) && !svn.Contains(vn)));
			return stm;
		}
		
		public StmBase ContainerToStm(ExprStmOptContainer ec)
		{
			return opt_proc(ec.e);
		}
		
		public StmBase ReplacementToStm(KeyValuePair<string, OptExprWrapper> kvp)
		{
			return opt_proc(new ExprStm(kvp.Key, kvp.Value, Source.curr, Source.curr.scr));
		}
	}
}
