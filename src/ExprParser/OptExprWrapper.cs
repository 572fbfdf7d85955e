using System;
using System.Collections.Generic;
using System.Linq;

namespace ExprParser
{
	// Область контекста выражения
	public class ExprContextArea
	{
	}
	
	// Выражение, которое можно подставить вместо переменной
	public interface IOptSimpleExpr
	{
	}
	
	// Базовый класс узла выражения
	public abstract class OptExprBase
	{
		// Тип результата
		public abstract Type GetResType();
		
		// Замена переменной vn выражением oe
		public abstract OptExprBase ReplaceVar(string vn, OptExprBase oe);
		
		// Свёртка констант
		public virtual OptExprBase Optimize()
		{
			return this;
		}
		
		// Сбор имён числовых и строковых переменных
		public virtual void CollectVars(HashSet<string> nvn, HashSet<string> svn)
		{
		}
	}
	
	// Обёртка корня выражения
	public class OptExprWrapper
	{
		public OptExprBase Main;
		
		public OptExprWrapper(OptExprBase Main)
		{
			this.Main = Main;
		}
		
		public OptExprBase GetMain()
		{
			return Main;
		}
		
		// Имена числовых переменных, заново по дереву: узлы могут быть общими с другой обёрткой
		public string[] n_vars_names
		{
			get
			{
				var nvn = new HashSet<string>();
				Main.CollectVars(nvn, new HashSet<string>());
				return nvn.ToArray();
			}
		}
		
		// Имена строковых переменных
		public string[] s_vars_names
		{
			get
			{
				var svn = new HashSet<string>();
				Main.CollectVars(new HashSet<string>(), svn);
				return svn.ToArray();
			}
		}
		
		// Замена переменной выражением другой обёртки, без копирования его узлов
		public void ReplaceVar(string vn, OptExprWrapper oe)
		{
			Main = Main.ReplaceVar(vn, oe.Main);
		}
		
		public void Optimize()
		{
			Main = Main.Optimize();
		}
		
		public override string ToString()
		{
			return Main.ToString();
		}
	}
}
