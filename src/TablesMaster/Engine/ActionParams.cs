/*
 * Abstract base for an action's parameters; the parameterless show forwards to show(Form) with a
 * null parent, so implementations must accept a missing owner form.
 */
using System.Windows.Forms;

namespace PelriRia.TablesMaster.Engine
{
    abstract class ActionParams
    {
        /// <summary>
        /// raw call
        /// </summary>
        public void show()
        {
            show(null);
        }

        public abstract void load();
        public abstract void save();

        public abstract void show(Form parent);
    }
}
