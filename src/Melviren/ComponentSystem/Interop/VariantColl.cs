using System.Collections.Generic;

namespace Melviren.ComponentSystem.Interop
{
    /// <summary>
    /// Managed list of values that is handed on as an <see cref="IListCpp"/>.
    /// </summary>
    public class VariantColl : List<object>, IListCpp
    {
        public void GetItem(uint index, out object p_item)
        {
            p_item = this[(int)index];
        }
    }
}
