using System;
using System.Collections.Generic;
using System.Collections;
using System.Numerics;

using PABCSystem;
using MiscData;
using FileNames;
using LocaleData;
using StmParser_implementation______;
using ExprParser_implementation______;

namespace ExprParser 
{
	//Интерфейс для унификации классов OptExprWrapper и подобных
	public interface IOptExpr
	{
		#region Методы/Methods
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		object GetRes();
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		Type GetResType();
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		IOptExpr FixVarExprs(double[] sn, string[] ss, object[] so, string[] nn, string[] ns, string[] no);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		IOptExpr UnFixVarExprs(string[] nn, string[] ns, string[] no);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		IOptExpr FinalFixVarExprs(double[] sn, string[] ss,  object[] so, string[] nn, string[] ns, string[] no);

		//Интерфейс для унификации классов OptExprWrapper и подобных
		IOptExpr ReplaceVar(string vn, OptExprBase oe);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		void DeduseVarsTypes(HashSet<string> anvn, HashSet<string> asvn, HashSet<string> aovn, HashSet<string> gnvn, HashSet<string> gsvn, HashSet<string> govn, HashSet<string> lnvn, HashSet<string> lsvn, HashSet<string> lovn, bool CB_N, bool CB_S, Dictionary<string, ExprContextArea> NumChecks, Dictionary<string, ExprContextArea> StrChecks);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		bool IsSame(IOptExpr oe);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		IOptExpr Optimize(string[] nvn, string[] svn, string[] ovn);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		void SetWrapper(OptExprWrapper wrapper);
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		void ClampLists();
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		IEnumerable<System.Action> GetCalc();
		
		//Интерфейс для унификации классов OptExprWrapper и подобных
		string ToString(string[] nvn, string[] svn, string[] ovn);
		#endregion	
	}
	
	//Интерфейс для унификации классов OptMltExpr и подобных
	public interface IOptMltExpr : IOptExpr
	{
		#region Методы/Methods
		
		//Интерфейс для унификации классов OptMltExpr и подобных
		bool AnyNegative();
			
		//Интерфейс для унификации классов OptMltExpr и подобных
		IEnumerable<OptExprBase> GetPositive();
		
		//Интерфейс для унификации классов OptMltExpr и подобных
		IEnumerable<OptExprBase> GetNegative();
		#endregion
	}

	//Интерфейс для унификации классов OptPlusExpr и подобных
	public interface IOptPlusExpr : IOptExpr
	{
		#region Методы/Methods
		
		//Интерфейс для унификации классов OptPlusExpr и подобных
		IEnumerable<OptExprBase> GetPositive();
		
		//Интерфейс для унификации классов OptPlusExpr и подобных
		IEnumerable<OptExprBase> GetNegative();
		#endregion
	}
	
	//Интерфейс для унификации классов OptPowExpr и подобных
	public interface IOptPowExpr : IOptExpr
	{
		#region Методы/Methods
		
		//Интерфейс для унификации классов OptPowExpr и подобных
		IEnumerable<OptExprBase> GetPositive();
		#endregion
	}

	//Интерфейс для унификации классов OptFuncExpr и FastFuncExpr
	public interface IOptFuncExpr : IOptExpr
	{
		//Интерфейс для унификации классов OptFuncExpr и FastFuncExpr
		void CheckParams();
	}
}
