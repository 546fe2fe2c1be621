/*
 * Holds the options a join reads: header flags for both tables, the second table's range, the key
 * column pairs, which unmatched rows to drop and which columns to copy from each table. The
 * properties only store and return values, without checks.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace PelriRia.TablesMaster.Engine
{
    class JoinParams : ActionParams
    {
        private bool header1;
        private bool header2;
        private Excel.Range table2;
        /// <summary>
        /// Key columns: table1[i] is compared with table2[i], each an index inside its own table.
        /// Because this is a struct, Columns returns a copy, but the arrays are shared, so elements
        /// set through the copy reach this object.
        /// </summary>
        public struct column_idx
        {
            public int[] table1;
            public int[] table2;
        }
        private column_idx columns;
        /// <summary>
        /// When true, table 1 rows without a match are left out of the result; match2 does the same
        /// for table 2.
        /// </summary>
        private bool match1;
        private bool match2;
        /// <summary>
        /// Column indices to copy from each table, in the order they appear in the result.
        /// </summary>
        private int[] columns1;
        private int[] columns2;

        #region ActionParams Members
        public override void load()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void save()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void show(Form parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region properies
        public bool Header1
        {
            get
            {
                return this.header1;
            }
            set
            {
                this.header1 = value;
            }
        }

        public bool Header2
        {
            get
            {
                return this.header2;
            }
            set
            {
                this.header2 = value;
            }
        }

        public Excel.Range Table2
        {
            get
            {
                return this.table2;
            }
            set
            {
                this.table2 = value;
            }
        }
        
        public column_idx Columns
        {
            get
            {
                return this.columns;
            }
            set
            {
                this.columns = value;
            }
        }

        /// <summary>
        /// Allocates both key arrays with len zeroed entries, replacing any earlier ones; call it
        /// before filling entries through Columns.
        /// </summary>
        public void SetColumns(int len)
        {
            this.columns.table1 = new int[len];
            this.columns.table2 = new int[len];
        }

        public bool MatchTable1
        {
            get
            {
                return this.match1;
            }
            set
            {
                this.match1 = value;
            }
        }

        public bool MatchTable2
        {
            get
            {
                return this.match2;
            }
            set
            {
                this.match2 = value;
            }
        }

        public int[] ColumnsTable1
        {
            get
            {
                return this.columns1;
            }
            set
            {
                this.columns1 = value;
            }
        }

        public int[] ColumnsTable2
        {
            get
            {
                return this.columns2;
            }
            set
            {
                this.columns2 = value;
            }
        }


        #endregion
    }
}
