/*
 * Event data carrying a ComparesDef.CompareType value, set once by the constructor.
 */
using System;

namespace Meldevio.Economy.ExportDLL
{
    public class CompareTypeChangedArgs : EventArgs
    {
        public ComparesDef.CompareType CompareType;

        public CompareTypeChangedArgs(ComparesDef.CompareType compareType)
        {
            this.CompareType = compareType;
        }
    }
}
