/*
 * A typed list of CellStyle objects on top of CollectionBase, whose inner List holds entries as
 * object and casts them back to CellStyle when read by index.
 */
using System;
using System.Collections.Generic;

namespace BrariRen.PrintAdapters
{
    [Serializable()]
    public class CellStyleCollection : System.Collections.CollectionBase
    {
        public void Add(CellStyle value)
        {
            this.List.Add(value);
        }
        /// <summary>
        /// Appends the values one at a time, in array order; a null array throws.
        /// </summary>
        public void AddRange(CellStyle[] values)
        {
            foreach (CellStyle s in values)
            {
                this.List.Add(s);
            }
        }
        public CellStyle this[int index]
        {
            get
            {
                // An entry that is not a CellStyle makes this cast throw InvalidCastException.
                return ((CellStyle)(this.List[index]));
            }
            set
            {
                this.List[index] = value;
            }
        }
    }
}
