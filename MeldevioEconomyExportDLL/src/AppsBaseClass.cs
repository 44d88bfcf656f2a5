/*
 * Defines the contract for a pluggable export App: it exposes its user-interface items and runs
 * against an export base and a file list.
 */
using System.Collections.Generic;

namespace Meldevio.Economy.ExportDLL
{
    #region AppsBaseClass

    public abstract class AppsBaseClass
    {
        #region Variables

        public abstract List<UserInterfaceItemClass> UserInterfaceItems { get; }

        #endregion

        #region Methods

        public abstract void Execute(EconomyExportBase eeb, List<string> fileList);
             
        #endregion
    }

    #endregion
}
