using System.Collections.Generic;
using System.Linq;

namespace Melviren.TabularData
{
	/// <summary>
	/// Adapter class which creates an <see cref="IQualifierIter"/> for an existing <see cref="IEnumerable{T}"/>
	/// or individual <see cref="IQualifier"/> object
	/// </summary>
	public class QualiferIterAdapter : IQualifierIter
	{
		private IQualifier[] _qualifiers;
		/// <summary>
		/// The position starts before the first element, and MoveNext must be called before Current
		/// is read.
		/// </summary>
		private int _index = -1;

		/// <summary>
		/// Creates a new <see cref="QualiferIterAdapter"/> for a single <see cref="IQualifier"/> object
		/// </summary>
		public QualiferIterAdapter(IQualifier qualifer)
		{
			_qualifiers = new IQualifier[] { qualifer };
		}

		/// <summary>
		/// Creates a new <see cref="QualiferIterAdapter"/> for a <see cref="IEnumerable{T}"/> of
		/// <see cref="IQualifier"/> objects, which are copied to be read-only
		/// </summary>
		public QualiferIterAdapter(IEnumerable<IQualifier> qualifers)
		{
			// The sequence is copied here, so later changes to qualifers are not seen.
			_qualifiers = new List<IQualifier>(qualifers).ToArray();
		}

		public IQualifier Current
		{
			// Reading this before MoveNext, or past the end, throws IndexOutOfRangeException.
			get { return _qualifiers[_index]; }
		}

		public bool MoveNext()
		{
			_index++;
			return _index < _qualifiers.Length;
		}

		public void Reset()
		{
			_index = -1;
		}
	}
}
