/*
 * Carries the options that Split.run reads: key column numbers for grouping, the chunk size in
 * rows, the split method, and the header settings. The header settings say whether the table has a
 * header and whether to repeat it in each output. It also says whether group outputs are named
 * after their key text. Each property is a plain get/set over its own field.
 */
using System;
using System.Windows.Forms;

namespace PelriRia.TablesMaster.Engine
{
    class SplitParams : ActionParams
    {
        /// <summary>
        /// SPLIT_COLUMNS groups rows by key columns, and SPLIT_ROWS cuts fixed-size chunks.
        /// </summary>
        public enum process_method { SPLIT_COLUMNS, SPLIT_ROWS, SPLIT_DATE };

        /// <summary>
        /// 1-based column positions within the selected table, read through rangeTable.Cells[k,
        /// col].
        /// </summary>
        private int[] column_idx;

        /// <summary>
        /// Chunk size for SPLIT_ROWS. A value above 1 gives chunks of that many rows, and 1 gives
        /// one row per output.
        /// </summary>
        private int rows_count;
        private process_method method;
        private bool is_header;
        /// <summary>
        /// Used only together with is_header: the header is repeated when both are true.
        /// </summary>
        private bool keep_header;
        /// <summary>
        /// When set, each SPLIT_COLUMNS output sheet is named after its joined key text.
        /// </summary>
        private bool named_pages;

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

        public int[] Column
        {
            get
            {
                return column_idx;
            }
            set
            {
                column_idx = value;
            }
        }
        public int Rows
        {
            get
            {
                return rows_count;
            }
            set
            {
                rows_count = value;
            }
        }
        public process_method Method
        {
            get
            {
                return method;
            }
            set
            {
                method = value;
            }
        }
        public bool Header
        {
            get
            {
                return is_header;
            }
            set
            {
                is_header = value;
            }
        }
        public bool KeepHeader
        {
            get
            {
                return keep_header;
            }
            set
            {
                keep_header = value;
            }
        }
        public bool NamedPages
        {
            get
            {
                return named_pages;
            }
            set
            {
                named_pages = value;
            }
        }
    }
}
