/*
 * Renders one expression tag. The expression is evaluated against the data context with a callback
 * that turns each value it yields into a string and then runs it through the auto-encoder pipe.
 * Conversion first looks for a pipe registered in the object factory under the value's full type
 * name plus "ConverterPipe", and otherwise falls back to ToString. The auto-encoder is resolved on
 * first use and cached in a field for later renders.
 */
using System;
using System.Globalization;
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Expressions;
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Compiler
{
	/// <summary>
	/// Handles expressions and renders their output.
	/// </summary>
	internal class DataTemplateItem : TemplateItem
	{
		private readonly IObjectFactory m_ObjectFactory;
		private readonly IStringHelper m_StringHelper;
		private readonly CompilerOptions m_CompilerOptions;

		/// <summary>
		/// Stays null until the first render where encoding is neither suppressed nor switched off,
		/// then is reused for every later value.
		/// </summary>
		private IPipe m_AutoEncoder;

		public DataTemplateItem(IObjectFactory objectFactory, CompilerOptions compilerOptions,
			IStringHelper stringHelper, IExpression expression)
			: base(expression)
		{
			m_ObjectFactory = objectFactory;
			m_StringHelper = stringHelper;
			m_CompilerOptions = compilerOptions;
		}

		public override string Render(IDataContext context)
		{
			// The callback handles each value the expression produces, and the overall result is
			// cast to string.
			var result = (string)m_Expression.Evaluate(context, (val, pipeContext) =>
			{
				string convertedValue = ApplyConversion(val, pipeContext);
				// Encoding runs after conversion, so the encoder always receives a string, never
				// the raw value.
				convertedValue = ApplyAutoEncoding(m_CompilerOptions, pipeContext, convertedValue);

				return convertedValue;
			});

			return result;
		}

		private string ApplyConversion(object value, PipeContext pipeContext)
		{
			// Null renders as empty output without any converter lookup.
			if (value == null) return String.Empty;

			var valueType = value.GetType();
			if (valueType == typeof(string)) return (string)value;

			// Find converter pipe for type, e.g. System.Int32ConverterPipe
			IPipe converterPipe;
			if (m_ObjectFactory.TryResolve(string.Format(CultureInfo.InvariantCulture, "{0}ConverterPipe", valueType.FullName), out converterPipe))
			{
				return (string)converterPipe.Evaluate(value, pipeContext);
			}

			// Used when no converter pipe is registered for the value's exact runtime type.
			return value.ToString();
		}

		private string ApplyAutoEncoding(CompilerOptions compilerOptions, PipeContext pipeContext, string value)
		{
			// The pipe context can switch encoding off for a single value, and a null AutoEncoder
			// in the options switches it off for every value.
			if (pipeContext.SuppressAutoEncoding || compilerOptions.AutoEncoder == null)
				return value;

			if (m_AutoEncoder == null)
			{
				// Resolved by name; CompilerOptionsInstaller registers this name only when
				// AutoEncoder is non-null, and the check above keeps this line from running
				// otherwise.
				m_AutoEncoder = m_ObjectFactory.Resolve<IPipe>("AutoEncoderPipe", new System.Collections.Generic.Dictionary<string, object>());
			}

			return (string)m_AutoEncoder.Evaluate(value, pipeContext);
		}
	}
}
