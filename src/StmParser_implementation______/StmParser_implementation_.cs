/*
 * Flattens a chain of statement blocks into one linear statement list, inlining and deferring
 * variable assignments along the way. The public two-argument GetBlockChain sets up a
 * BlockChainContext and empty state, then calls the recursive overload, which follows each block's
 * next link and recurses into constant calls. Both overloads share the statement buckets, the
 * queued assignments, the once-used map and the pending replacements, passed by reference. The
 * recursion reports through GBCResT how the walk ended, and the caller uses that to decide where
 * deferred assignments go.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using PABCSystem;
using ExprParser;
using StmParser;
using SerializationData;
using LocaleData;
using MiscData;
using FileNames;
using EpExpr;

namespace StmParser_implementation______
{
	/// Результат построения цепочки блоков
	public enum GBCResT
	{
		GBCR_done = 0,
		GBCR_all_loop = 1,
		GBCR_found_loop = 2,
		GBCR_context_halt = 3,
		GBCR_nonconst_context_jump = 4,
	}
	
	/// <summary>
	/// Доступ к необходимым переменным для оптимизации процесса создания последовательного кода
	/// </summary>
	[Marker]
	public class StmParser_implementation______ 
	{
		/// <summary>
		/// Mirrors the GBCResT values so code inside this class can name them without the enum
		/// prefix.
		/// </summary>
		public const GBCResT GBCR_done = GBCResT.GBCR_done;
		
		public const GBCResT GBCR_all_loop = GBCResT.GBCR_all_loop;
		
		public const GBCResT GBCR_found_loop = GBCResT.GBCR_found_loop;
		
		public const GBCResT GBCR_context_halt = GBCResT.GBCR_context_halt;
		
		public const GBCResT GBCR_nonconst_context_jump = GBCResT.GBCR_nonconst_context_jump;
		
		public static object[] ScratchSlotA;
		
		public static object[] ScratchSlotB;
		
		public static object[] ScratchSlotC;
		
		/// Проверка, можно ли развернуть переход по ссылке на блок
		public static bool GCheckCanUnwrapJumpCall_If(List<StmBlock> prev_bls, StmBlockRef @ref)
		{
			// Only static references can be checked; any other reference kind yields false.
			bool res = false;
			if (@ref is StaticStmBlockRef sref)
			{
				// A block already on the current path means a cycle, so unwrapping is refused.
				if (prev_bls.Contains(sref.bl)) return res;
				res = true;
				// A null target block ends the path and counts as unwrappable.
				if (sref.bl == null) return res;
				if (sref.bl.stms.LastOrDefault() is IFileRefStm frs)
				{
					// Copies the path before adding to it, so sibling references do not see each
					// other's branches.
					prev_bls = prev_bls.ToList();
					prev_bls.Add(sref.bl);
					foreach (StmBlockRef r in frs.GetRefs())
						res = res && GCheckCanUnwrapJumpCall_If(prev_bls, r);
				}
			}
			return res;
		}
		
		/// Сборка цепочки блоков в последовательный список операторов
		public static GBCResT GetBlockChain(StmBlock org_bl, StmBlock bl, Dictionary<StmBlock, OptBlockBackupData> prev_bls, List<List<StmBase>> stm_lst, ref List<ExprStmOptContainer> var_lst, ref Dictionary<ExprStmOptContainer, OptExprWrapper> var_once_used, ref Dictionary<string, OptExprWrapper> var_replacements, Func<StmBase, StmBase> opt_proc, Func<StmBase, StmBase> mini_opt_proc)
		{
			var curr = bl;
			while (curr != null)
			{
				// A revisited block is a loop. If statements were emitted before that block's
				// bucket, the loop body is cut back to the bucket index and the saved state is
				// restored. If nothing preceded it, the whole chain loops back to its start.
				if (prev_bls.ContainsKey(curr))
				{
					var backup = prev_bls[curr];
					int ind = backup.stm_lst_ind;
					// For example, with backup index 2 and buckets of sizes 0 and 3, the sum is 3,
					// so the result is GBCR_found_loop.
					if (stm_lst.Take(ind).Sum(CountBlockStatements) != 0)
					{
						org_bl.next = curr;
						stm_lst.RemoveRange(ind, stm_lst.Count - ind);
						var_lst = backup.var_lst;
						var_once_used = backup.var_once_used;
						var_replacements = backup.var_replacements;
						return GBCResT.GBCR_found_loop;
					}
					org_bl.next = org_bl;
					return GBCResT.GBCR_all_loop;
				}
				
				// The copy keeps the header and next link of the current block. Copied statements
				// are attached to it, and the walk continues from its next link.
				var copy_bl = new StmBlock();
				copy_bl.fname = curr.fname;
				copy_bl.lbl = curr.lbl;
				copy_bl.scr = curr.scr;
				copy_bl.next = curr.next;
				// Records the state at block entry so a later loop back here can roll back to it.
				prev_bls.Add(curr, new OptBlockBackupData(stm_lst.Count, var_lst, var_once_used, var_replacements));
				
				var res_stms = new List<StmBase>();
				stm_lst.Add(res_stms);
				
				foreach (var stm in curr.stms)
				{
					// A return stops the walk, and the return itself is not emitted.
					if (stm is OperReturn)
						return GBCResT.GBCR_done;
					if (stm is OperHalt)
					{
						res_stms.Add(stm);
						return GBCResT.GBCR_context_halt;
					}
					
					var cand = new OptStmCandidate();
					cand.opt_stm = stm;
					
					// Substitutes pending simple replacements into the statement. A replacement is
					// dropped once its variable is rewritten. It is emitted as an assignment first
					// when the statement touches a variable the replacement reads.
					foreach (var vname in var_replacements.Keys.ToArray())
					{
						foreach (var usage in cand.opt_stm.FindVarUsages(vname))
							usage.ReplaceVar(vname, var_replacements[vname]);
						
						// Once the statement overwrites the variable, the pending replacement is
						// dropped; when the statement touches one of its inputs, the assignment is
						// emitted before it and the replacement is dropped too.
						if (cand.opt_stm.DoesRewriteVar(vname))
							var_replacements.Remove(vname);
						else
						{
							var repl = var_replacements[vname];
							string[] used_vars = repl.n_vars_names.Concat(repl.s_vars_names).Concat(repl.s_vars_names).ToArray();
							if (used_vars.Any(cand.IsRelevantVar))
							{
								res_stms.Add(new ExprStm(vname, repl, org_bl, org_bl.scr));
								var_replacements.Remove(vname);
							}
						}
					}
					
					// A once-used assignment whose variable this statement uses is kept as
					// emitted. Otherwise the assignment is removed and its expression is inlined
					// into the stored wrapper.
					foreach (var cont in var_once_used.Keys.ToArray())
					{
						if (stm.FindVarUsages(cont.e.vname).Any())
							var_once_used.Remove(cont);
						else
						{
							res_stms.Remove(cont.e);
							var_once_used[cont].ReplaceVar(cont.e.vname, cont.e.e);
							var_once_used.Remove(cont);
						}
					}
					
					// Assignments are not emitted here. Simple expressions become pending
					// replacements, and others are queued in var_lst.
					if (cand.opt_stm is ExprStm expr_stm)
					{
						expr_stm = (ExprStm)mini_opt_proc(expr_stm);
						if (expr_stm.e.GetMain() is IOptSimpleExpr)
							var_replacements.Add(expr_stm.vname, expr_stm.e);
						else
							var_lst.Add(new ExprStmOptContainer(expr_stm));
						continue;
					}
					
					var link = new OptChainLink();
					link.Candidate = cand;
					link.PopedVars = new HashSet<ExprStmOptContainer>();
					// Emits, optimized, the queued assignments this statement depends on, then
					// removes them from the queue.
					foreach (ExprStmOptContainer chained in ExprStmOptContainer.GetVarChain(link.PopedVars, var_lst, link.Candidate.opt_stm, var_once_used))
						res_stms.Add(opt_proc(chained.e));
					var_lst.RemoveAll(link.IsPopped);
					
					link.Candidate.opt_stm = link.Candidate.opt_stm.Copy(copy_bl);
					link.Candidate.opt_stm = opt_proc(link.Candidate.opt_stm);
					// The optimizer may delete the statement entirely.
					if (link.Candidate.opt_stm == null) continue;
					
					// Drops queued assignments that this statement invalidates.
					var_lst.RemoveAll(link.IsInvalidated);
					link.Candidate.opt_stm.bl = org_bl;
					res_stms.Add(link.Candidate.opt_stm);
				}
				
				var last = res_stms.Count != 0 ? res_stms[res_stms.Count - 1] : null;
				// A trailing constant call is replaced by the statements of the called block. Only
				// GBCR_done or GBCR_all_loop from that call let the walk continue.
				if (last is OperConstCall call)
				{
					res_stms.RemoveAt(res_stms.Count - 1);
					var sub_res = GetBlockChain(org_bl, call.CalledBlock, MiscData.MiscData.ToDictionary(prev_bls), stm_lst, ref var_lst, ref var_once_used, ref var_replacements, opt_proc, mini_opt_proc);
					switch (sub_res)
					{
						case GBCResT.GBCR_found_loop:
						case GBCResT.GBCR_context_halt:
						case GBCResT.GBCR_nonconst_context_jump:
							return sub_res;
					}
				}
				else if (last is IJumpCallOper)
					return GBCResT.GBCR_nonconst_context_jump;
				
				curr = copy_bl.next;
			}
			return GBCResT.GBCR_done;
		}
		
		/// <summary>
		/// Used with Sum to count the statements held in the first buckets.
		/// </summary>
		public static int CountBlockStatements(List<StmBase> lst)
		{
			return lst.Count;
		}
		
		/// Сборка цепочки блоков, начиная с указанного
		public static List<StmBase> GetBlockChain(StmBlock curr, bool allow_final_opt)
		{
			var ctx = new BlockChainContext();
			ctx.Source = new BlockChainSource(curr);
			ctx.prev_bls = new Dictionary<StmBlock, OptBlockBackupData>();
			
			var stm_lst = new List<List<StmBase>>();
			var var_lst = new List<ExprStmOptContainer>();
			var var_once_used = new Dictionary<ExprStmOptContainer, OptExprWrapper>();
			var var_replacements = new Dictionary<string, OptExprWrapper>();
			
			ctx.nvn = new HashSet<string>();
			ctx.svn = new HashSet<string>();
			// ovn is created only when final optimization is allowed.
			ctx.ovn = allow_final_opt ? new HashSet<string>() : null;
			
			Func<StmBase, StmBase> mini_opt_proc = ctx.MiniOptimize;
			if (allow_final_opt)
				ctx.opt_proc = ctx.FinalOptimize;
			else
				ctx.opt_proc = mini_opt_proc;
			
			var chain_res = GetBlockChain(ctx.Source.curr, ctx.Source.curr, ctx.prev_bls, stm_lst, ref var_lst, ref var_once_used, ref var_replacements, ctx.opt_proc, mini_opt_proc);
			
			// Presizes the result list with the total statement count across all buckets.
			var res = new List<StmBase>(stm_lst.Sum(CountChainStatements));
			foreach (var lst in stm_lst)
				res.AddRange(lst);
			
			switch (chain_res)
			{
				// When the chain terminates, the start block gets no successor and the remaining
				// once-used assignments are inlined.
				case GBCResT.GBCR_done:
				case GBCResT.GBCR_context_halt:
					ctx.Source.curr.next = null;
					foreach (var cont in var_once_used.Keys)
					{
						res.Remove(cont.e);
						var_once_used[cont].ReplaceVar(cont.e.vname, cont.e.e);
					}
					break;
				case GBCResT.GBCR_all_loop:
				case GBCResT.GBCR_found_loop:
				case GBCResT.GBCR_nonconst_context_jump:
					// For loops, deferred assignments and replacements are appended at the end.
					// For a non-constant jump, they are inserted before the final jump statement.
					res.InsertRange(
						chain_res != GBCResT.GBCR_nonconst_context_jump ? res.Count : res.Count - 1,
						var_lst.Select(ctx.ContainerToStm)
							.Concat(var_replacements.Select(ctx.ReplacementToStm))
					);
					break;
			}
			return res;
		}
		
		public static int CountChainStatements(List<StmBase> lst)
		{
			return lst.Count;
		}
		
		/// Загрузка локализации парсера
		public static void LoadParsingLocale()
		{
			// A locale load failure is printed and waits for input instead of propagating.
			try
			{
				LocaleData.LocaleData.LoadLocale("#Parsing");
			}
			catch (Exception e)
			{
				PABCSystem.PABCSystem.Writeln(e);
				PABCSystem.PABCSystem.Readln();
			}
		}
	}
	
	
	public class MarkerAttribute : System.Attribute {}
}
