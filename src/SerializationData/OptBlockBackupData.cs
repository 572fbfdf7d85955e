using System.Collections.Generic;
using System.Linq;

using ExprParser;
using StmParser_implementation______;

namespace SerializationData
{
	// Состояние оптимизации при входе в блок, хранится копиями
	public class OptBlockBackupData
	{
		/// <summary>
		/// A statement index, stored as given.
		/// </summary>
		public int stm_lst_ind;
		
		public List<ExprStmOptContainer> var_lst;
		
		public Dictionary<ExprStmOptContainer, OptExprWrapper> var_once_used;
		
		public Dictionary<string, OptExprWrapper> var_replacements;
		
		public OptBlockBackupData(int stm_lst_ind, List<ExprStmOptContainer> var_lst, Dictionary<ExprStmOptContainer, OptExprWrapper> var_once_used, Dictionary<string, OptExprWrapper> var_replacements)
		{
			this.stm_lst_ind = stm_lst_ind;
			// The list and both dictionaries are copied, so later changes to the originals leave
			// the snapshot intact. The containers and wrappers inside are still shared.
			this.var_lst = var_lst.ToList();
			this.var_once_used = MiscData.MiscData.ToDictionary(var_once_used);
			this.var_replacements = MiscData.MiscData.ToDictionary(var_replacements);
		}
	}
}
