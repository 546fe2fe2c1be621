/*
 * A ToolStrip subclass lets Tab and Shift+Tab move between its items. Tab leaves the strip only
 * after the last selectable item in the direction of travel. A static constructor installs a
 * renderer that draws no border for these strips while drawing borders as usual for other strips.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace PelriRia.TablesMaster.Controls
{
	/// <summary>
	/// Tool strip whose items can be walked through with the Tab
	/// and Shift+Tab keys. It is drawn without a border.
	/// </summary>
	public class TabbableToolStrip : ToolStrip
	{
		#region Constructors


        /// <summary>
        /// ToolStripManager.Renderer is global. Assigning it here on first use of the class changes
        /// rendering for every strip that uses the manager renderer, and only this type's border is
        /// suppressed.
        /// </summary>
        static TabbableToolStrip()
        {
            // Configure the borderless ToolStrips to far appearance of border. 
            ToolStripManager.Renderer = new
            BorlerlessToolStripRenderer();
        }

		/// <summary>
		/// Creates a new tool strip.
		/// </summary>
		public TabbableToolStrip()
		{
		}

		#endregion

        #region Protected methods

        /// <summary>
        /// Processes a dialog key.
        /// Overrides the default implementation
        /// to fit the special requirements of this control.
        /// </summary>
        /// <param name="keyData">
        /// One of the
        /// <see cref="T:System.Windows.Forms.Keys">Keys</see> values that
        /// represents the key to process.
        /// </param>
        /// <returns>
        /// True if the key was processed by the control,
        /// false otherwise.
        /// </returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool forward = Keys.Tab.Equals(keyData);

            if (forward || keyData == (Keys.Tab | Keys.Shift))
            {
                // The items are scanned from the far end of the direction of travel: last to first
                // for Tab, first to last for Shift+Tab. A selectable item found before the
                // selected one turns the key into an arrow, moving within the strip. Reaching the
                // selected item first leaves Tab unchanged, so focus moves out. Example: with
                // three selectable items, Tab from item 0 becomes Right, while Tab from item 2
                // stays Tab.
                for (int i = DisplayedItems.Count - 1; i >= 0; i--)
                {
                    if (DisplayedItems[forward ? i : DisplayedItems.Count - 1 - i].Selected)
                    {
                        break;
                    }
                    if (DisplayedItems[forward ? i : DisplayedItems.Count - 1 - i].CanSelect)
                    {
                        keyData = forward ? Keys.Right : Keys.Left;
                        break;
                    }
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        #endregion
	}

    /// <summary>
    /// Custom toolstrip renderer.
    /// </summary>
    internal class BorlerlessToolStripRenderer : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Only strips of this class lose their border. Any other strip gets the standard
            // system border.
            if (!(e.ToolStrip is TabbableToolStrip))
            {
                base.OnRenderToolStripBorder(e);
            }
        }
    }
}
