/*
 * Resolves value paths and tracks the position in collections across entered and left
 * sub-contexts.
 */
using Zennotec.Projects.PBars.Expressions;

namespace Zennotec.Projects.PBars.Data
{
	public interface IDataContext
	{
		int GetCollectionIndex();
		int GetCollectionCount();

		void MoveNext();

		void EnterSubContext(object current, int collectionCount);
		void LeaveSubContext();

		object GetValue(string path);
	}
}
