using System.Collections.Generic;
using System.Linq;

namespace Melviren.TabularData
{
	/// <summary>
	/// Adapter class which creates an <see cref="IVariableInfoIter"/> for an existing <see cref="IEnumerable{T}"/>
	/// or individual <see cref="IVariableInfo"/> object
	/// </summary>
	public class VariableInfoIterAdapter : IVariableInfoIter
	{
		private IVariableInfo[] _variables;
		/// <summary>
		/// The position starts before the first element, and MoveNext must be called before Current
		/// is read.
		/// </summary>
		private int _index = -1;

		/// <summary>
		/// Creates a new <see cref="VariableInfoIterAdapter"/> for a single <see cref="IVariableInfo"/> object
		/// </summary>
		public VariableInfoIterAdapter(IVariableInfo varInfo)
		{
			_variables = new IVariableInfo[] { varInfo };
		}

		/// <summary>
		/// Creates a new <see cref="VariableInfoIterAdapter"/> for a <see cref="IEnumerable{T}"/> of
		/// <see cref="IVariableInfo"/> objects, which are copied to be read-only
		/// </summary>
		public VariableInfoIterAdapter(IEnumerable<IVariableInfo> variables)
		{
			// The sequence is copied here, so later changes to variables are not seen.
			_variables = new List<IVariableInfo>(variables).ToArray();
		}

		public IVariableInfo Current
		{
			// Reading this out of range throws IndexOutOfRangeException rather than returning
			// null.
			get { return _variables[_index]; }
		}

		public bool MoveNext()
		{
			_index++;
			return _index < _variables.Length;
		}

		public void Reset()
		{
			_index = -1;
		}
	}
}
