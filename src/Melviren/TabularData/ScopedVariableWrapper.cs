namespace Melviren.TabularData
{
    #region using directives
    

    using Melviren.ComponentSystem;
    using Melviren.ComponentSystem.Interop;
    
    #endregion
   
}
