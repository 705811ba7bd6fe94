using System.Collections.Generic;
using System.Linq;

namespace Melviren.TabularData
{
	/// <summary>
	/// Adapter class which creates an <see cref="ISheetInfoIter"/> for an existing <see cref="IEnumerable{T}"/>
	/// or individual <see cref="ISheetInfo"/> object
	/// </summary>
	public class SheetInfoIterAdapter : ISheetInfoIter
    {
		private ISheetInfo[] _sheets;
		/// <summary>
		/// The position starts before the first element, so Current is only valid after MoveNext
		/// has returned true.
		/// </summary>
		private int _index = -1;

		/// <summary>
		/// Creates a new <see cref="SheetInfoIterAdapter"/> for a single <see cref="ISheetInfo"/> object
		/// </summary>
		public SheetInfoIterAdapter(ISheetInfo sheetInfo)
		{
			_sheets = new ISheetInfo[] { sheetInfo };
		}

		/// <summary>
		/// Creates a new <see cref="SheetInfoIterAdapter"/> for a <see cref="IEnumerable{T}"/> of
		/// <see cref="ISheetInfo"/> objects, which are copied to be read-only
		/// </summary>
		public SheetInfoIterAdapter(IEnumerable<ISheetInfo> sheetInfos)
		{
			// The snapshot is taken once, so later changes to sheetInfos are not seen here.
			_sheets = new List<ISheetInfo>(sheetInfos).ToArray();
		}

		public ISheetInfo Current
		{
			// Reading this before MoveNext, or after it has returned false, throws
			// IndexOutOfRangeException.
			get { return _sheets[_index]; }
		}

		public bool MoveNext()
		{
			_index++;
			return _index < _sheets.Length;
		}

		public void Reset()
		{
			_index = -1;
		}
	}


}
