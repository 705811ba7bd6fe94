using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melviren.TabularData
{
	/// <summary>
	/// Provides static members to convert between <see cref="DatamType"/> types
	/// </summary>
	public static class Coerce
	{
		#region Private
                /// <summary>
                /// Convert an object of a data type specified into the ouput type
                /// </summary>
                internal static void Convert(object o, DatamType type, out int value)
                {
                    // The boxed value must already hold the exact runtime type that type names; an
                    // unboxing cast to any other type throws InvalidCastException, so a boxed
                    // double tagged Integer fails rather than converting.
                    switch (type)
                    {
                        case DatamType.Integer:
                            value = (int)o; return;
                        case DatamType.UInteger:
                            // A uint above int.MaxValue wraps to a negative value in the default
                            // unchecked context, so 3000000000 becomes -1294967296.
                            value = (int)(uint)o; return;
                        case DatamType.Float:
                            // Casting a float or double to int drops the fraction toward zero, so
                            // 2.9 gives 2 and -2.9 gives -2.
                            value = (int)(float)o; return;
                        case DatamType.Double:
                            value = (int)(double)o; return;
                        case DatamType.String:
                            // int.Parse throws on null, empty or non-numeric text, or on text
                            // outside the int range, and it reads with the current culture.
                            value = int.Parse((string)o); return;
                        case DatamType.Quantity:
                            // A Quantity entry may arrive either as a Quantity object or as a bare
                            // boxed double; both are accepted, and any unit is ignored.
                            if (o is Melmedex.Core.Units.Quantity)
                                value = (int)(o as Melmedex.Core.Units.Quantity).Value;
                            else
                                value = (int)(double)o;
                            return;
                        default:
                            throw new Exception("Unknown type from VariableInfo");
                    }
                }

                internal static void Convert(object o, DatamType type, out uint value)
                {
                    switch (type)
                    {
                        case DatamType.Integer:
                            // A negative int wraps to a large uint, so -1 becomes 4294967295.
                            value = (uint)(int)o; return;
                        case DatamType.UInteger:
                            value = (uint)o; return;
                        case DatamType.Float:
                            // Casting a negative or out-of-range float to uint gives a value the
                            // language leaves unspecified.
                            value = (uint)(float)o; return;
                        case DatamType.Double:
                            value = (uint)(double)o; return;
                        case DatamType.String:
                            value = uint.Parse((string)o); return;
                        case DatamType.Quantity:
                            if (o is Melmedex.Core.Units.Quantity)
                                value = (uint)(o as Melmedex.Core.Units.Quantity).Value;
                            else
                                value = (uint)(double)o;
                            return;
                        default:
                            throw new Exception("Unknown type from VariableInfo");
                    }
                }

                internal static void Convert(object o, DatamType type, out bool value)
                {
                    switch (type)
                    {
                        case DatamType.Integer:
                            // Any nonzero number counts as true, so 0.5 gives true and NaN gives
                            // true, because NaN never equals 0.
                            value = (int)o != 0; return;
                        case DatamType.UInteger:
                            value = (uint)o != 0; return;
                        case DatamType.Float:
                            value = 0 != (float)o; return;
                        case DatamType.Double:
                            value = 0 != (double)o; return;
                        case DatamType.String:
                            // Only "True" or "False" are accepted, in any case and with
                            // surrounding white space; text such as "1" or "yes" throws
                            // FormatException.
                            value = bool.Parse((string)o); return;
                        case DatamType.Quantity:
                            if (o is Melmedex.Core.Units.Quantity)
                                value = 0 != (o as Melmedex.Core.Units.Quantity).Value;
                            else
                                value = 0 != (double)o;
                            return;
                        default:
                            throw new Exception("Unknown type from VariableInfo");
                    }
                }

                internal static void Convert(object o, DatamType type, out float value)
                {
                    switch (type)
                    {
                        case DatamType.Integer:
                            value = (int)o; return;
                        case DatamType.UInteger:
                            value = (uint)o; return;
                        case DatamType.Float:
                            value = (float)o; return;
                        case DatamType.Double:
                            // Narrowing to float can lose precision, and doubles beyond the float
                            // range become infinity.
                            value = (float)(double)o; return;
                        case DatamType.String:
                            value = float.Parse((string)o); return;
                        case DatamType.Quantity:
                            if (o is Melmedex.Core.Units.Quantity)
                                value = (float)(o as Melmedex.Core.Units.Quantity).Value;
                            else
                                value = (float)(double)o;
                            return;
                        default:
                            throw new Exception("Unknown type from VariableInfo");
                    }
                }

                internal static void Convert(object o, DatamType type, out double value)
                {
                    switch (type)
                    {
                        case DatamType.Integer:
                            value = (int)o; return;
                        case DatamType.UInteger:
                            value = (uint)o; return;
                        case DatamType.Float:
                            value = (float)o; return;
                        case DatamType.Double:
                            value = (double)o; return;
                        case DatamType.String:
                            value = double.Parse((string)o); return;
                        case DatamType.Quantity:
                            if (o is Melmedex.Core.Units.Quantity)
                                value = (o as Melmedex.Core.Units.Quantity).Value;
                            else
                                value = (double)o;
                            return;
                        default:
                            throw new Exception("Unknown type from VariableInfo");
                    }
                }

                internal static void Convert(object o, DatamType type, out string value)
                {
                    switch (type)
                    {
                        case DatamType.Integer:
                            value = ((int)o).ToString(); return;
                        case DatamType.UInteger:
                            value = ((uint)o).ToString(); return;
                        case DatamType.Float:
                            // ToString uses the current culture, so the decimal separator may be a
                            // comma; the text may not read back the same way under another
                            // culture.
                            value = ((float)o).ToString(); return;
                        case DatamType.Double:
                            value = ((double)o).ToString(); return;
                        case DatamType.String:
                            value = (string)o; return;
                        case DatamType.Quantity:
                            if (o is Melmedex.Core.Units.Quantity)
                                value = (o as Melmedex.Core.Units.Quantity).Value.ToString();
                            else
                                value = ((double)o).ToString();
                            return;
                        default:
                            throw new Exception("Unknown type from VariableInfo");
                    }
                }
		#endregion

		/// <summary>
		/// Defines a delegate for an exclude method, where <typeparamref name="T"/> indicates the 
		/// type of object to check for exclusion.
		/// </summary>
		public delegate bool Exclude<T>(T obj);

		/// <summary>
		/// Defines a delegate for an modify method, where <typeparamref name="Tin"/> indicates the 
		/// type of object to modify while returning to the type <typeparamref name="Tout"/>
		/// </summary>
		public delegate bool Modify<Tin, Tout>(Tin val, out Tout ret);

		/// <summary>
        /// Returns a <see cref="Modify"/> delegate which will take an <see cref="Object"/> and convert to an <see cref="Int32"/> based on the conversion from the <see cref="DatamType"/> provided
		/// </summary>
        public static Modify<Object, Int32> IntConverter( DatamType type )
        {
            // The delegate always returns true, so ToEnumerable never skips a value; a value that
            // cannot be converted throws instead.
            return ( Object obj, out Int32 val ) =>
            {
                Coerce.Convert( obj, type, out val );
                return true;
            };
        }

		/// <summary>
		/// Returns a <see cref="Modify"/> delegate which will take an <see cref="Object"/> and convert to an <see cref="UInt32"/> based on the conversion from the <see cref="DatamType"/> provided
		/// </summary>
        public static Modify<Object, UInt32> UIntConverter( DatamType type )
        {
            return ( Object obj, out UInt32 val ) =>
            {
                Coerce.Convert( obj, type, out val );
                return true;
            };
        }

		/// <summary>
		/// Returns a <see cref="Modify"/> delegate which will take an <see cref="Object"/> and convert to an <see cref="Boolean"/> based on the conversion from the <see cref="DatamType"/> provided
		/// </summary>
        public static Modify<Object, Boolean> BoolConverter( DatamType type )
        {
            return ( Object obj, out Boolean val ) =>
            {
                Coerce.Convert( obj, type, out val );
                return true;
            };
        }

		/// <summary>
		/// Returns a <see cref="Modify"/> delegate which will take an <see cref="Object"/> and convert to an <see cref="Single"/> based on the conversion from the <see cref="DatamType"/> provided
		/// </summary>
        public static Modify<Object, Single> FloatConverter( DatamType type )
        {
            return ( Object obj, out Single val ) =>
            {
                Coerce.Convert( obj, type, out val );
                return true;
            };
        }

		/// <summary>
		/// Returns a <see cref="Modify"/> delegate which will take an <see cref="Object"/> and convert to an <see cref="Double"/> based on the conversion from the <see cref="DatamType"/> provided
		/// </summary>
        public static Modify<Object, Double> DoubleConverter( DatamType type )
        {
            return ( Object obj, out Double val ) =>
            {
                Coerce.Convert( obj, type, out val );
                return true;
            };
        }

		/// <summary>
		/// Returns a <see cref="Modify"/> delegate which will take an <see cref="Object"/> and convert to an <see cref="String"/> based on the conversion from the <see cref="DatamType"/> provided
		/// </summary>
        public static Modify<Object, String> StringConverter( DatamType type )
        {
            return ( Object obj, out String val ) =>
            {
                Coerce.Convert( obj, type, out val );
                return true;
            };
        }
      
                /// <summary>
                /// The iteration is lazy, so iter is only advanced while the result is enumerated,
                /// and it is never reset; enumerating the result twice sees only the items left
                /// over.
                /// </summary>
                public static IEnumerable<ISheetInfo> ToEnumerable(ISheetInfoIter iter, Exclude<ISheetInfo> exclude)
                {
                    while (iter.MoveNext())
                    {
                        // A null exclude lets every item through.
                        if (exclude == null || !exclude(iter.Current))
                            yield return iter.Current;
                    }
                }

                public static IEnumerable<ISheetInfo> ToEnumerable(ISheetInfoIter iter)
                {
                    return ToEnumerable(iter, null);
                }

                public static IEnumerable<IVariableInfo> ToEnumerable(IVariableInfoIter iter, Exclude<IVariableInfo> exclude)
                {
                    while (iter.MoveNext())
                    {
                        if (exclude == null || !exclude(iter.Current))
                            yield return iter.Current;
                    }
                }

                public static IEnumerable<IVariableInfo> ToEnumerable(IVariableInfoIter iter)
                {
                    return ToEnumerable(iter, null);
                }

                public static IEnumerable<object> ToEnumerable(IVariableDataIter iter, Exclude<object> exclude)
                {
                    while (iter.MoveNext())
                    {
                        if (exclude == null || !exclude(iter.Current))
                            yield return iter.Current;
                    }
                }

                public static IEnumerable<object> ToEnumerable(IVariableDataIter iter)
                {
                    return ToEnumerable(iter, null);
                }

                /// <summary>
                /// Values for which modify returns false are skipped, so the output can be shorter
                /// than the input.
                /// </summary>
                public static IEnumerable<T> ToEnumerable<T>(IVariableDataIter iter, Modify<object, T> modify)
                {
                    while (iter.MoveNext())
                    {
                        T t;
                        if (modify(iter.Current, out t))
                            yield return t;
                    }
                }

                /// <summary>
                /// This enumerates iter in full, forcing any lazy sequence.
                /// </summary>
                public static T[] ToArray<T>(IEnumerable<T> iter)
                {
                    return new List<T>(iter).ToArray();
                }

	}


}
