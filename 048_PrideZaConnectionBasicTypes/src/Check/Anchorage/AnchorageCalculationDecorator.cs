using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ReportTools;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// One link of an anchor's chain of checks. It wraps the chain built so far: it runs the inner
	/// links first and then, when it is executable, its own checks on the calculator, writes its own
	/// formulas after theirs and adds its own properties to the ones the result view shows.
	/// </summary>
	public abstract class AnchorageCalculationDecorator : IAnchorageCalculation
	{
		private readonly IAnchorageCalculation anchorsCalculation;

		private (MethodInfo Method, object[] Arguments)[] checks = new (MethodInfo, object[])[0];

		private Func<string>[] formulas = new Func<string>[0];

		private string[] viewProperties = new string[0];

		/// <summary>
		/// The generator of the formulas being written; set while <see cref="GenerateFormulas"/> runs.
		/// </summary>
		protected AnchorageFormulasGenerator formulasGenerator;

		protected AnchorageCalculationDecorator(IAnchorageCalculation anchorsCalculation, bool isExecutable)
		{
			this.anchorsCalculation = anchorsCalculation;
			IsExecutable = isExecutable;
		}

		public bool IsExecutable { get; }

		public IAnchorCheckResData CalculationContext
		{
			get => anchorsCalculation.CalculationContext;
			set => anchorsCalculation.CalculationContext = value;
		}

		public void ExecuteResistanceChecks(IAnchorCalculator calculator)
		{
			anchorsCalculation.ExecuteResistanceChecks(calculator);
			if (!IsExecutable)
			{
				return;
			}

			foreach (var check in checks)
			{
				try
				{
					check.Method.Invoke(calculator, check.Arguments);
				}
				catch (TargetInvocationException ex) when (ex.InnerException != null)
				{
					throw ex.InnerException;
				}
			}
		}

		public void GenerateFormulas(AnchorageFormulasGenerator formulasGenerator, TexGenerator texGenerator)
		{
			anchorsCalculation.GenerateFormulas(formulasGenerator, texGenerator);
			if (!IsExecutable)
			{
				return;
			}

			this.formulasGenerator = formulasGenerator;
			foreach (var formula in formulas)
			{
				texGenerator.AddCalculationDescription(formula());
			}
		}

		public IList<string> GetViewProperties()
		{
			IList<string> properties = anchorsCalculation.GetViewProperties();
			if (IsExecutable)
			{
				foreach (string property in viewProperties.Where(p => !properties.Contains(p)))
				{
					properties.Add(property);
				}
			}

			return properties;
		}

		protected void SetChecks(params (MethodInfo Method, object[] Arguments)[] checks)
		{
			this.checks = checks;
		}

		protected void SetFormulas(params Func<string>[] formulas)
		{
			this.formulas = formulas;
		}

		protected void SetViewProperties(params string[] viewProperties)
		{
			this.viewProperties = viewProperties;
		}

		/// <summary>
		/// The method that the call names, with the values of its arguments, to be invoked later on
		/// a calculator.
		/// </summary>
		protected static (MethodInfo Method, object[] Arguments) GetMethodInfo<T>(Expression<Action<T>> call)
		{
			var methodCall = (MethodCallExpression)call.Body;
			object[] arguments = methodCall.Arguments.Select(a => Expression.Lambda(a).Compile().DynamicInvoke()).ToArray();
			return (methodCall.Method, arguments);
		}

		/// <summary>
		/// The name of the property that the expression reads.
		/// </summary>
		public static string GetPropertyName<T>(Expression<Func<T>> property)
		{
			Expression body = property.Body;
			while (body is UnaryExpression unary)
			{
				body = unary.Operand;
			}

			return ((MemberExpression)body).Member.Name;
		}
	}
}
