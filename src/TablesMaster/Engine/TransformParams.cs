/*
 * Holds the settings that Transform.run reads: the chosen source columns, the output column for
 * the name-value pair, and whether only values are copied. load and save throw, and show does
 * nothing.
 */
using System;
using System.Windows.Forms;

namespace PelriRia.TablesMaster.Engine
{
    class TransformParams : ActionParams
    {
        /// <summary>
        /// These are 1-based source column indices. transform reads their Length, so this must be
        /// set before run.
        /// </summary>
        private int[] columns = null;
        /// <summary>
        /// The 1-based output column where the header-name and value pair starts.
        /// </summary>
        private int insert_pos = 0;
        private bool usevalues = false;

        public override void load() {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void save() {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void show(Form parent) {}

        public int[] Columns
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

        public int InsertPosition
        {
            set
            {
                this.insert_pos = value;
            }
            get
            {
                return this.insert_pos;
            }
        }

        public bool UseValues
        {
            set
            {
                this.usevalues = value;
            }
            get
            {
                return this.usevalues;
            }
        }
    }
}
