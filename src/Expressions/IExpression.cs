/*
 * Evaluates against an IDataContext either to one value, which a finalize callback may
 * post-process, or to a list of values.
 */
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Pipes;
using System;
using System.Collections.Generic;

namespace Zennotec.Projects.PBars.Expressions
{
	internal interface IExpression
	{
		object Evaluate(IDataContext dataContext,
							Func<object, PipeContext, object> finalize = null);

		IEnumerable<object> EvaluateList(IDataContext dataContext);
	}
}
